using System;
using System.IO;
using System.Linq;
using ChinesedynastiesD;
using Landfall.TABS;
using Landfall.TABS.UnitEditor;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class BattleTests
{
    /// <summary>
    /// Gives the colours of every material on every renderer under the object, active ones only,
    /// listed depth first and then in material order, so an index such as [2] picks by that order;
    /// Color has no == here, so comparisons of these values are exact per channel.
    /// </summary>
    static Color[] Colors(GameObject gameObject) => gameObject.GetComponentsInChildren<Renderer>().SelectMany(r => r.materials).Select(m => m.color).ToArray();

    [Fact]
    public void SLSG_paralyses_the_unit_it_hits()
    {
        Game.Battle();
        Unit monkeyKing = Game.Spawn("孙悟空"), wealth = Game.Spawn("财神", Team.Blue, 2), archer = Game.Spawn("后羿", Team.Blue, 3);
        Game.Frames(0.1f);
        Assert.Null(archer.WeaponHandler.leftWeapon);
        // Each target in turn is hit once with the second argument 1 and given a frame; its
        // movement, weapon and animation handlers must then all be gone and every one of its rigs
        // asleep.
        foreach (Unit target in new[] { wealth, archer })
        {
            monkeyKing.WeaponHandler.rightWeapon.Hit(target.transform, 1);
            Game.Frames(0.1f);
            Assert.Null(target.GetComponentInChildren<MovementHandler>());
            Assert.Null(target.GetComponentInChildren<WeaponHandler>());
            Assert.Null(target.GetComponentInChildren<AnimationHandler>());
            Assert.All(target.data.allRigs.AllRigs, rig => Assert.True(rig.IsSleeping()));
        }
        // The attacker keeps its own movement handler, so the effect lands only on the unit that
        // is hit.
        Assert.NotNull(monkeyKing.GetComponentInChildren<MovementHandler>());
    }

    [Fact]
    public void JJ_converts_a_unit_below_half_health_to_the_other_team()
    {
        Game.Battle();
        Unit king = Game.Spawn("秦王"), target = Game.Spawn("孙悟空", Team.Blue, 2);
        Game.Frames(0.1f);
        // Health is set to exactly half the maximum; a hit with second argument 0 must not
        // convert, while one with 1 must leave a single living 孙悟空 that is a new red unit, with
        // the original dead.
        target.data.health = target.data.maxHealth * 0.5f;
        king.WeaponHandler.rightWeapon.Hit(target.transform, 0);
        Assert.Single(Game.Alive("孙悟空"));
        king.WeaponHandler.rightWeapon.Hit(target.transform, 1);
        Unit converted = Assert.Single(Game.Alive("孙悟空"));
        Assert.True(target.dead && target.data.Dead);
        Assert.Equal(Team.Red, converted.Team);
        // The converted unit is a fresh copy named Humanoid(Clone), and every material on it
        // carries the same tint, compared exactly.
        Assert.Equal("Humanoid(Clone)", converted.name);
        Assert.All(Colors(converted.gameObject), c => Assert.Equal(new Color(2, 1.686274504f, 0), c));
        // A further hit on the dead original must not make a second copy.
        king.WeaponHandler.rightWeapon.Hit(target.transform, 1);
        Assert.Single(Game.Alive("孙悟空"));
    }

    [Fact]
    public void The_monk_floats()
    {
        Game.Battle();
        Unit monk = Game.Spawn("圣僧侣"), other = Game.Spawn("后羿");
        Game.Frames(0.1f);
        // The second unit is the control: only the monk's rigs have gravity off.
        Assert.All(monk.data.allRigs.AllRigs, rig => Assert.False(rig.useGravity));
        Assert.All(other.data.allRigs.AllRigs, rig => Assert.True(rig.useGravity));
    }

    [Fact]
    public void The_terracotta_warrior_revives_once()
    {
        Game.Battle();
        Unit warrior = Game.Spawn("兵马俑", Team.Blue, 3);
        Game.Frames(0.1f);
        // 1000 damage kills the warrior; 0.5 later no 兵马俑 is alive, and by 1.1 after the blow a
        // single revived one stands on the blue team while the original object reads as destroyed
        // through Object's bool conversion.
        warrior.data.healthHandler.TakeDamage(1000);
        Game.Frames(0.5f);
        Assert.Empty(Game.Alive("兵马俑"));
        Game.Frames(0.6f);
        Unit revived = Assert.Single(Game.Alive("兵马俑"));
        Assert.False(warrior);
        Assert.Equal(Team.Blue, revived.Team);
        Game.Frames(0.1f);
        // A second death is final: after 2 more, no 兵马俑 is alive.
        revived.data.healthHandler.TakeDamage(1000);
        Game.Frames(2);
        Assert.Empty(Game.Alive("兵马俑"));
    }

    [Fact]
    public void The_king_heals_allies_and_burns_near_enemies_every_three_seconds()
    {
        Game.Battle();
        Unit king = Game.Spawn("秦王"), ally = Game.Spawn("道长", Team.Red, 40), near = Game.Spawn("后羿", Team.Blue, 12), far = Game.Spawn("圣僧侣", Team.Blue, 30);
        // SingleOrDefault throws when two effects share an id, so every call also asserts that no
        // unit carries the same effect twice.
        UnitEffectBase Effect(Unit unit, int id) => unit.GetComponentsInChildren<UnitEffectBase>().SingleOrDefault(e => e.effectID == id);
        // Pulse timing traced: nothing at 2.9, then by 3.4 the heal (id 1) is on the king and the
        // ally spawned with 40, and the burn (id 6, held by the red team) is on the enemy spawned
        // with 12 but not on the one spawned with 30.
        Game.Frames(2.9f);
        Assert.Null(Effect(king, 1));
        Assert.Null(Effect(near, 6));
        Game.Frames(0.5f);
        Assert.Equal(("1_E_Heal(Clone)", "1_E_Heal(Clone)"), (Effect(king, 1).name, Effect(ally, 1).name));
        Assert.Equal(Team.Red, Effect(near, 6).GetComponent<TeamHolder>().team);
        Assert.Null(Effect(far, 6));
        // Spawned at 3.4, the late ally has no heal by 5.8 but has one by 6.6, so the next pulse
        // falls in between, in step with a three-second period.
        Unit late = Game.Spawn("兵马俑", Team.Red, 50);
        Game.Frames(2.4f);
        Assert.Null(Effect(late, 1));
        Game.Frames(0.8f);
        Assert.NotNull(Effect(late, 1));
    }

    [Fact]
    public void Guan_Yu_fires_once_at_forty_percent_and_his_clones_do_not()
    {
        Game.Battle();
        Unit guanYu = Game.Spawn("武圣 关羽"), enemy = Game.Spawn("孙悟空", Team.Blue, 5);
        Game.Frames(0.1f);
        // At 0.41 of maximum health nothing happens; at 0.4 he fires: 300 shout explosions of 25
        // damage and two red copies.
        guanYu.data.health = guanYu.data.maxHealth * 0.41f;
        Game.Frames(0.1f);
        Assert.Single(Game.Alive("武圣 关羽"));
        guanYu.data.health = guanYu.data.maxHealth * 0.4f;
        Game.Frames(0.1f);
        Unit[] copies = Game.Alive("武圣 关羽").Where(u => u != guanYu).ToArray();
        Assert.Equal(300, guanYu.GetComponentsInChildren<Explosion>().Count(e => e.name == "E_Shout(Clone)" && e.damage == 25));
        // The copies are told apart by CloneMarker: the marked giant is scaled 2.5, while the
        // plain copy stands at x 5 with 45 health, to three decimals, and lacks LastStand, so it
        // cannot fire again.
        Unit giant = Assert.Single(copies, u => u.GetComponent<CloneMarker>());
        Unit copy = Assert.Single(copies, u => !u.GetComponent<CloneMarker>());
        Assert.Equal((2.5f, 5f, Team.Red), (giant.transform.localScale.x, copy.transform.position.x, copy.Team));
        Assert.Equal(45, copy.data.health, 3);
        Assert.Null(copy.GetComponent<LastStand>());
        Assert.False(enemy.data.allRigs.AllRigs[0].useGravity);
        Game.Frames(0.1f);
        // With 1 health the giant still lives, so three remain, and a rotation set on the
        // original's second rig must show up exactly on the giant's.
        giant.data.health = 1;
        guanYu.data.allRigs.AllRigs[1].transform.rotation = Quaternion.Euler(0, 90, 0);
        Game.Frames(0.2f);
        Assert.Equal(3, Game.Alive("武圣 关羽").Length);
        Assert.Equal(guanYu.data.allRigs.AllRigs[1].transform.rotation, giant.data.allRigs.AllRigs[1].transform.rotation);
        // Marking the original dead ends the mirroring, seen as the giant losing CloneMirror.
        guanYu.dead = true;
        Game.Frames(0.1f);
        Assert.Null(giant.GetComponent<CloneMirror>());
    }

    [Fact]
    public void The_master_daoist_firestorm_carries_a_rising_blast_that_explodes()
    {
        Game.Battle();
        Unit master = Game.Spawn("道长");
        Game.Frames(0.1f);
        SpawnObject firestorm = Game.Child(master, "Move_Firestorm(Clone)").GetComponent<SpawnObject>();
        // The firestorm spawns its own boosted copy of the crescent explosion (25 damage, radius
        // 999999, scale 0.001, mesh hidden, particles shown), while the table's prefab keeps 1
        // damage.
        Assert.NotSame(Game.Table("explosions", "E_CrescentExplosion"), firestorm.objectToSpawn);
        Assert.Equal((25f, 999999f, 0.001f), (firestorm.objectToSpawn.GetComponent<Explosion>().damage, firestorm.objectToSpawn.GetComponent<Explosion>().radius, firestorm.objectToSpawn.transform.localScale.x));
        Assert.False(firestorm.objectToSpawn.GetComponent<MeshRenderer>().enabled);
        Assert.True(firestorm.objectToSpawn.GetComponent<ParticleSystemRenderer>().enabled);
        Assert.Equal(1, Game.Table("explosions", "E_CrescentExplosion").GetComponent<Explosion>().damage);
        GameObject blast = firestorm.Spawn()[0];
        Transform atom = blast.GetComponentInChildren<TimedExplosion>().transform;
        // The atom rises about one unit of height per unit of time: after 7.9 it is 7.9 higher, to
        // one decimal, with no explosion yet; by 8.4 a single one of 25 damage and radius 14 hangs
        // under it.
        float startHeight = atom.position.y;
        Game.Frames(7.9f);
        Assert.Equal(startHeight + 7.9f, atom.position.y, 1);
        Assert.Empty(atom.GetComponentsInChildren<Explosion>());
        Game.Frames(0.5f);
        Explosion explosion = Assert.Single(atom.GetComponentsInChildren<Explosion>());
        Assert.Equal((25f, 14f), (explosion.damage, explosion.radius));
        Game.Frames(2);
        Assert.False(atom);
        Explosion closing = Assert.Single(Object.FindObjectsOfType<Explosion>(), e => e.transform.parent == null && e.name == "E_Explosion_MGL(Clone)");
        Assert.Equal((25f, 4f), (closing.damage, closing.radius));
    }

    [Fact]
    public void The_daoist_taunt_and_tornado_are_enhanced_for_their_heroes()
    {
        Game.Battle();
        Unit daoist = Game.Spawn("道士"), guanYu = Game.Spawn("武圣 关羽", Team.Red, 3);
        Game.Frames(0.1f);
        GameObject taunt = Game.Child(daoist, "Move_Vacuumtaunt other(Clone)");
        Assert.Equal((9999999f, 9999999f), (taunt.GetComponent<UnitDontFallForSeconds>().seconds, taunt.GetComponent<UnitDontTakeDamageForSeconds>().seconds));
        Assert.Equal((12, 90f), (taunt.GetComponent<SpawnObject>().numberToSpawn, taunt.GetComponent<SpawnObject>().spread));
        // The daoist's tornado move is a boosted copy: five yellow tornadoes, following him, at
        // scale 1.5; the same move on Guan Yu gives one green one, while the table's tornado and
        // dodge punch stay white.
        SpawnObject tornado = Game.Child(daoist, "Move_RedJade_Tornado(Clone)").GetComponent<SpawnObject>();
        Assert.Equal((5, 25f, true, 1.5f), (tornado.numberToSpawn, tornado.spread, tornado.followMe, tornado.objectToSpawn.transform.localScale.x));
        Assert.All(Colors(tornado.objectToSpawn), c => Assert.Equal(new Color(9, 9, 0), c));
        SpawnObject greenTornado = Game.Child(guanYu, "Move_RedJade_Tornado(Clone)").GetComponent<SpawnObject>();
        Assert.Equal((1, 1.5f), (greenTornado.numberToSpawn, greenTornado.objectToSpawn.transform.localScale.x));
        Assert.All(Colors(greenTornado.objectToSpawn), c => Assert.Equal(new Color(0, 9, 0), c));
        Assert.All(Colors(Game.Table("explosions", "E_RedJade_Tornado_Gameplay_VB")), c => Assert.Equal(Color.white, c));
        Assert.All(Colors(Game.Child(guanYu, "Superboxer_DodgPunch(Clone)")), c => Assert.Equal(new Color(0, 9, 0), c));
        Assert.All(Colors(Game.Table("moves", "Superboxer_DodgPunch")), c => Assert.Equal(Color.white, c));
    }

    [Fact]
    public void The_monkey_king_tints_his_outfit_and_powers_up_his_moves()
    {
        Game.Battle();
        Unit monkeyKing = Game.Spawn("孙悟空"), warrior = Game.Spawn("兵马俑", Team.Red, 3);
        Game.Frames(0.1f);
        // Tints are per unit: the monkey king's head, shoulder pad and eyes are recoloured, but
        // the warrior's shoulder pad from the same prefab stays white.
        Assert.Equal(new Color(0.74f, 0.55f, 0f), Colors(Game.Child(monkeyKing, "Asia_MonkeyKing_Head(Clone)"))[2]);
        Assert.Equal(new[] { new Color(1.1f, 1.1f, 1.1f), new Color(0, 0, 0), Color.white }, Colors(Game.Child(monkeyKing, "Asia_ShoulderPad001(Clone)")));
        Assert.Equal(new[] { new Color(1.2f, 1.176f, 0f), Color.white, new Color(1.2f, 1.176f, 0f) }, Colors(Game.Child(monkeyKing, "SpawnEyes_DarkPeasant(Clone)")));
        Assert.All(Colors(Game.Child(warrior, "Asia_ShoulderPad001(Clone)")), c => Assert.Equal(Color.white, c));
        UnitEffectBase dragonfire = Game.Table("effects", "3_E_Dragonfire").GetComponent<UnitEffectBase>();
        // Every special ability must point at the very dragonfire effect from the table, the same
        // instance, with particle gravity -1 and lifetime 15.
        Assert.All(monkeyKing.GetComponentsInChildren<SpecialAbility>(), move =>
        {
            Assert.Same(dragonfire, move.GetComponent<AddObjectEffect>().EffectPrefab);
            Assert.Equal((-1f, 15f), (move.GetComponent<ParticleSystem>().gravityModifier, move.GetComponent<ParticleSystem>().startLifetime));
        });
        // Here, unlike the tornado checks, the table's own Dodge prefab is expected to carry the
        // new trail colour.
        Assert.Equal(new Color(2.6f, 2.1f, 0.7f), Game.Table("moves", "Dodge").GetComponent<ParticleSystemRenderer>().trailMaterial.color);
    }

    [Fact]
    public void The_money_weapons_grow_and_start_with_their_holder()
    {
        Game.Battle();
        // Console output during the spawn and the first 2 is captured, and some line must read
        // exactly s; Console.Out is put back before the asserts run.
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        Unit wealth = Game.Spawn("财神");
        Game.Frames(2);
        Console.SetOut(console);
        Assert.Contains("s", output.ToString().Split(Environment.NewLine));
        Transform ingot = wealth.WeaponHandler.rightWeapon.transform;
        // After 2 the ingot's scale lies between 15 and 25, and 1 more leaves it exactly the same,
        // so the growth has stopped.
        Assert.InRange(ingot.localScale.x, 15, 25);
        float grown = ingot.localScale.x;
        Game.Frames(1);
        Assert.Equal(grown, ingot.localScale.x);
    }

    [Fact]
    public void A_drift_effect_drifts_for_four_seconds_and_the_dim_light_reaches_the_field()
    {
        Game.Battle();
        // The effect is created on its own, on no unit, and DoEffect must add a Drift to it.
        UnitEffectBase effect = DriftEffect.CreateInstance();
        effect.DoEffect();
        Assert.NotNull(effect.GetComponent<Drift>());
        // After 4.5 its height is between 31 and 34, and 1 later it has not moved at all.
        Game.Frames(4.5f);
        Vector3 after = effect.transform.position;
        Assert.InRange(after.y, 31, 34);
        Game.Frames(1);
        Assert.Equal(after, effect.transform.position);
        new GameObject("field").AddComponent<DimLight>();
        Game.Frames(0.1f);
        Light light = Assert.Single(Object.FindObjectsOfType<Light>(), l => l.name == "light");
        Assert.Equal((new Color(0.1f, 0.1f, 0.1f), 10000f), (light.color, light.range));
    }
}
