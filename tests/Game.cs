using System.Linq;
using ChinesedynastiesDDD;
using Landfall.TABS;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Does what the example does, once: the game's database, the plug-in added as the loader
/// adds it, a scene with a ServiceLocator, frames until ModLoader has run.</summary>
static class Game
{
    public static readonly LandfallUnitDatabase Database = LandfallUnitDatabase.GetDatabase();
    public static readonly Faction Faction;

    static Game()
    {
        new GameObject("BepInEx_Manager") { hideFlags = HideFlags.HideAndDontSave }.AddComponent<ChinesedynastiesPlugin>();
        Battle();
        for (int frame = 0; frame < 10 && Database.UnitList.Count == 0; frame++) EngineHost.Step(0.02f);
        Faction = Chinesedynasties.ModLoader.MainBundle.LoadAllAssets<Faction>()[0];
    }

    /// <summary>A fresh battle scene; the units of earlier ones are gone.</summary>
    public static void Battle() => EngineHost.LoadScene("Battle", new GameObject("ServiceLocator").AddComponent<ServiceLocator>().gameObject);

    public static UnitBlueprint Hero(string name) => Faction.Units.First(u => u.Entity.Name == name);

    public static Unit Spawn(string name, Team team = Team.Red, float x = 0) =>
        Hero(name).Spawn(new Vector3(x, 0, 0), Quaternion.identity, team, 1)[0].GetComponent<Unit>();

    public static void Frames(float seconds)
    {
        for (int frame = 0; frame < System.Math.Round(seconds / 0.1f); frame++) EngineHost.Step(0.1f);
    }

    public static GameObject Child(Component parent, string name) => parent.GetComponentsInChildren<Transform>().First(t => t.name == name).gameObject;

    public static Unit[] Alive(string name) => Object.FindObjectsOfType<Unit>().Where(u => u.unitBlueprint.Entity.Name == name && !u.data.Dead).ToArray();

    public static GameObject Table(string table, string name) => (GameObject)SLMALoader.SDic[table][name];
}
