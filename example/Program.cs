// The start: does the loader's and the game's part around the plug-in, and prints what it did.
using System;
using System.Linq;
using ChinesedynastiesDDD;
using Landfall.TABS;
using Pathfinding;
using UnityEngine;
using Object = UnityEngine.Object;

// Unit names are Chinese, so the console needs UTF-8 to print them intact.
Console.OutputEncoding = System.Text.Encoding.UTF8;
LandfallUnitDatabase database = LandfallUnitDatabase.GetDatabase();
// The plug-in host exists, hidden and unsaved, before the first scene loads.
new GameObject("BepInEx_Manager") { hideFlags = HideFlags.HideAndDontSave }.AddComponent<ChinesedynastiesPlugin>();
// The loader registers nothing until a ServiceLocator exists, so the menu scene is given one.
EngineHost.LoadScene("00_MainMenu", new GameObject("ServiceLocator").AddComponent<ServiceLocator>().gameObject);
// At most 10 steps of 0.02 s; the loop stops early once the database lists any unit.
for (int frame = 0; frame < 10 && database.UnitList.Count == 0; frame++)
    EngineHost.Step(0.02f);

string Names(GameObject[] objects) => string.Join(", ", objects.Select(o => o.name));
// Index 0 throws if the bundle holds no Faction.
Faction faction = Chinesedynasties.ModLoader.MainBundle.LoadAllAssets<Faction>()[0];
Console.WriteLine($"Faction {faction.name}: {faction.Units.Length} heroes registered");
foreach (UnitBlueprint hero in faction.Units)
    Console.WriteLine($"  {hero.Entity.Name}: base {hero.UnitBase.name}, weapon {hero.RightWeapon.name}{(hero.LeftWeapon ? " + " + hero.LeftWeapon.name : "")}\n    props: {Names(hero.m_props)}\n    moves: {Names(hero.objectsToSpawnAsChildren)}");

// First throws if the scene has no root object named "Secrets".
Transform secrets = EngineHost.LoadScene("00_Simulation_Day_VC").GetRootGameObjects().First(g => g.name == "Secrets").transform;
Console.WriteLine("00_Simulation_Day_VC, Secrets: " + string.Join(", ", Enumerable.Range(0, secrets.childCount).Select(i => secrets.GetChild(i).name)));

var grid = new GameObject("AStar_Lvl1_Grid");
grid.AddComponent<AstarPath>();
// The grid starts inactive, so the printed active state shows whether loading the scene turned it
// on.
grid.SetActive(false);
var map = new GameObject("Map");
map.AddComponent<MapSettings>().m_mapRadius = 120;
var water = new GameObject("Water");
water.AddComponent<MeshRenderer>();
EngineHost.LoadScene("SG_Sandbox", grid, map, water);
RecastGraph graph = grid.GetComponent<AstarPath>().scannedGraph;
Console.WriteLine($"SG_Sandbox: grid active {grid.activeSelf}, scanned recast graph with bounds {graph.forcedBoundsSize}, cell size {graph.cellSize}");

// The battle scene gets its own ServiceLocator.
EngineHost.LoadScene("Battle", new GameObject("ServiceLocator").AddComponent<ServiceLocator>().gameObject);
UnitBlueprint Hero(string name) => faction.Units.First(u => u.Entity.Name == name);
// Heroes stand 2 apart along x at scale 1; element 0 of the spawn result is taken to be the unit.
Unit Spawn(string name, Team team, float x) => Hero(name).Spawn(new Vector3(x, 0, 0), Quaternion.identity, team, 1)[0].GetComponent<Unit>();
Unit king = Spawn("秦王", Team.Red, 0), terracotta = Spawn("兵马俑", Team.Red, 2), guanYu = Spawn("武圣 关羽", Team.Red, 4);
Unit monkey = Spawn("孙悟空", Team.Blue, 6), wealth = Spawn("财神", Team.Blue, 8), monk = Spawn("圣僧侣", Team.Blue, 10);
// One 0.1 s step lets the spawned units start up before they are read.
EngineHost.Step(0.1f);
void Report(string what) => Console.WriteLine($"  {what}; units: " + string.Join(", ", Object.FindObjectsOfType<Unit>().Select(u => $"{u.unitBlueprint.Entity.Name} {u.Team} {u.data.health:0}/{u.data.maxHealth:0}{(u.data.Dead ? " dead" : "")}")));
Console.WriteLine("Battle:");
Console.WriteLine($"  圣僧侣 floats: {monk.data.allRigs.AllRigs.All(r => !r.useGravity)}");
monkey.WeaponHandler.rightWeapon.Hit(wealth.transform, 10);
EngineHost.Step(0.1f);
Console.WriteLine($"  孙悟空 hits 财神 with SLSG: 财神 keeps a MovementHandler: {(bool)wealth.GetComponentInChildren<MovementHandler>()}");
// Health is set directly to 40% of the maximum, not through damage.
guanYu.data.health = guanYu.data.maxHealth * 0.4f;
EngineHost.Step(0.1f);
Report("武圣 关羽 falls to 40%");
king.WeaponHandler.rightWeapon.Hit(wealth.transform, 60);
EngineHost.Step(0.1f);
Report("秦王 hits 财神 below half health with JJ");
terracotta.data.healthHandler.TakeDamage(terracotta.data.maxHealth);
// 15 steps of 0.1 s make the 1.5 s named in the report.
for (int frame = 0; frame < 15; frame++) EngineHost.Step(0.1f);
Report("兵马俑 killed, 1.5 s later");
// 80 more steps add 8 s, which is room for at least two pulses that come 3 s apart.
for (int frame = 0; frame < 80; frame++) EngineHost.Step(0.1f);
Console.WriteLine($"  {Time.time:0.0} s in, 秦王's pulses (one every 3 s): heal effects on {Object.FindObjectsOfType<UnitEffectBase>().Count(e => e.effectID == 1)} allies, fire on {Object.FindObjectsOfType<UnitEffectBase>().Count(e => e.effectID == 6)} enemies");
