/*
 * Checks what the plug-in's startup leaves in the game. The faction's units, bases and weapons are
 * in the database lists, and the secret conditions are added. There is a single injector and a
 * single condition checker. Each hero's props, moves and components are set up, and each weapon
 * has its effects. Named lookups into the database lists work, and a reviver can register renamed
 * unit copies.
 */
using System.Collections.Generic;
using System.Linq;
using Chinesedynasties.Utilities;
using ChinesedynastiesD;
using ChinesedynastiesDD;
using Landfall.TABS;
using Landfall.TABS.AI.Components.Modifiers;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void Start_registers_the_bundle_with_the_game()
    {
        // Ten units, one for each entry checked in Each_hero_gets_its_loadout.
        Assert.Equal(10, Game.Faction.Units.Length);
        Assert.All(Game.Faction.Units, unit => Assert.Contains(unit, Game.Database.UnitList));
        Assert.All(Game.Faction.Units, unit => Assert.Contains(unit.UnitBase, Game.Database.UnitBaseList));
        Assert.All(Game.Faction.Units, unit => Assert.Contains(unit.RightWeapon, Game.Database.WeaponList));
        // Table reads the loader's SDic by table and name, so Same shows the hero uses that
        // registered base object rather than a copy.
        Assert.Same(Game.Table("bases", "Stiffy"), Game.Hero("孙悟空").UnitBase);
        Assert.Contains(DatabaseHelper.组<GameObject>("Projectiles"), p => p.name == "后羿箭");
        Assert.Contains(DatabaseHelper.组<GameObject>("CharacterProps"), p => p.name == "金箍");
        SecretUnlockConditions gameConditions = Resources.FindObjectsOfTypeAll<SecretUnlockConditions>()[0];
        // The game's own condition stays first, and the three hero conditions follow in this
        // order.
        Assert.Equal(new[] { "UNIT_SECRET", "秦王", "兵马俑", "孙悟空" }, gameConditions.m_unlockConditions.Select(c => c.m_unlock));
        // Single fails if startup created the injector or the checker more than once.
        Assert.Single(Object.FindObjectsOfType<SecretSceneInjector>());
        Assert.Single(Object.FindObjectsOfType<SecretConditionChecker>());
    }

    [Fact]
    public void Each_hero_gets_its_loadout()
    {
        var expected = new Dictionary<string, (int props, string firstProp, int moves)>
        {
            // Each tuple holds the number of props, the name of the first prop and the number of
            // objectsToSpawnAsChildren.
            ["秦王"] = (14, "秦王帽", 0), ["孙悟空"] = (8, "Asia_MonkeyKing_Head", 11), ["孙行者"] = (5, "金箍", 0),
            ["后羿"] = (12, "good_gauntlet_shoulders001", 0), ["财神"] = (22, "good_gauntlet_pants001", 0),
            ["武圣 关羽"] = (14, "asia_chukonu_hair001", 5), ["兵马俑"] = (11, "Asia_Hair006", 0),
            ["圣僧侣"] = (4, "Asia_Hat001", 0), ["道士"] = (8, "asia_hwacha_hair001", 5), ["道长"] = (9, "asia_hwacha_hair001", 6),
        };
        foreach (var (name, (props, firstProp, moves)) in expected)
        {
            UnitBlueprint hero = Game.Hero(name);
            // The hero name is the failure message, so a broken entry is easy to spot.
            Assert.True(props == hero.m_props.Length && firstProp == hero.m_props[0].name && moves == hero.objectsToSpawnAsChildren.Length, name);
        }
        Assert.IsType<KeepRangedDistance>(Assert.Single(Game.Hero("秦王").MovementComponents));
        Assert.All(Game.Hero("孙悟空").objectsToSpawnAsChildren, move => Assert.NotNull(move.GetComponent<MoveChildMarker>()));
        Assert.All(Game.Hero("孙悟空").m_props, prop => Assert.NotNull(prop.GetComponent<monkey>()));
        MeleeWeaponSpawn[] spawns = Game.Hero("孙行者").RightWeapon.GetComponents<MeleeWeaponSpawn>();
        // The spawned objects must be the pooled objects with these names, in this order.
        Assert.Equal(new[] { "悟空2", "悟空3", "悟空4" }.Select(SLMA.UPool.MyPool.GetObject), spawns.Select(s => s.objectToSpawn));
        // Every clone spawn carries an explosion with damage 13 at scale 3.
        Assert.All(spawns, s => Assert.Equal((13f, 3f), (s.objectToSpawn.GetComponentInChildren<Explosion>().damage, s.objectToSpawn.transform.localScale.x)));
        Assert.Equal(150, Game.Hero("后羿").RightWeapon.GetComponent<RangeWeapon>().ObjectToSpawn.GetComponent<Light>().range);
        Assert.Same(Game.Table("weapons", "Gladius"), Game.Hero("兵马俑").RightWeapon);
        Assert.NotNull(Game.Hero("兵马俑").UnitBase.GetComponent<UnitReviver>());
        Assert.NotNull(Game.Hero("兵马俑").UnitBase.GetComponent<LastStand>());
        Assert.Equal((5f, 2.86f), (Game.Hero("圣僧侣").massMultiplier, Game.Hero("圣僧侣").damageMultiplier));
        Assert.NotNull(Game.Table("moves", "Superboxer_DodgPunch").GetComponent<ExplosionTint>());
        Assert.NotNull(Game.Table("moves", "Move_RedJade_Tornado").GetComponent<SpawnAmplifier>());
        Assert.NotNull(Game.Table("moves", "Move_Vacuumtaunt other").GetComponent<DaoistEnhancer>());
        Assert.NotNull(Game.Table("moves", "Move_Firestorm").GetComponent<DaoistMasterBlast>());
    }

    [Fact]
    public void Each_weapon_gets_its_effects()
    {
        // First throws if no weapon has the name, so a missing weapon fails the test.
        GameObject Weapon(string name) => Game.Database.WeaponList.First(w => w.name == name);
        // The bow's projectile spawns something on hit, and that something must in turn spawn the
        // registered explosion.
        Assert.Same(Game.Table("explosions", "E_Explosion_MGL"), Weapon("后羿弓").GetComponent<RangeWeapon>().ObjectToSpawn.GetComponent<ProjectileHitSpawn>().objectToSpawn.objectToSpawn);
        Assert.NotNull(Weapon("SLSG").GetComponent<瘫痪>());
        Assert.True(Weapon("SLSG").GetComponent<MeleeWeaponDissarm>().enabled);
        Assert.NotNull(Weapon("元宝").GetComponent<Grow>());
        Assert.NotNull(Weapon("金钱风暴").GetComponent<EnemyConverter>());
        GameObject flag = Game.Table("effects", "E_Leg_Flag_Stay");
        Assert.Same(flag.GetComponent<UnitEffectBase>(), Weapon("金钱风暴").GetComponentInChildren<AddObjectEffect>().EffectPrefab);
        // The flag effect holds a unit in place for 99999.
        Assert.Equal(99999, flag.GetComponent<UnitDontWalkFor>().time);
        Assert.NotNull(Weapon("JJ").GetComponent<ConvertUnitEffect>());
        Assert.Same(Game.Table("explosions", "E_RedJade_Tornado_Gameplay_VB"), Weapon("道士扇").GetComponent<MeleeWeaponSpawn>().objectToSpawn);
        Assert.Equal((3f, 3f), (Weapon("道士扇").GetComponent<MeleeWeapon>().internalCooldown, Weapon("道士扇").GetComponent<MeleeWeapon>().internalCounter));
    }

    [Fact]
    public void Database_lists_are_read_by_name_and_a_missing_field_gives_null()
    {
        // Same shows that the lookup returns the database's own list instance by field name, not a
        // copy.
        Assert.Same(Game.Database.UnitBaseList, DatabaseHelper.组<GameObject>("UnitBases"));
        Assert.Same(Game.Database.UnitList, DatabaseHelper.组<UnitBlueprint>("units"));
        // Asking for the wrong element type gives null rather than a cast list.
        Assert.Null(DatabaseHelper.组<UnitBlueprint>("UnitBases"));
        Assert.Null(Game.Database.GetField("NoSuchList"));
    }

    [Fact]
    public void CreateUnit_registers_a_renamed_copy_of_the_first_unit()
    {
        // A fresh battle scene, so units spawned by other tests are gone.
        Game.Battle();
        UnitBlueprint first = Game.Database.UnitList[0];
        string firstName = first.Entity.Name;
        UnitBlueprint made = Game.Spawn("秦王").GetComponent<UnitReviver>().CreateUnit("新将军", null);
        Assert.Equal("新将军", made.Entity.Name);
        // The first unit keeps its name, so CreateUnit copies it instead of renaming it in place.
        Assert.Equal(firstName, first.Entity.Name);
        Assert.Same(first.UnitBase, made.UnitBase);
        // The copy gets a GUID, and the next line shows it is registered in the unit list.
        Assert.NotNull(made.Entity.GUID);
        Assert.Contains(made, Game.Database.UnitList);
    }
}
