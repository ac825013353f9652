/*
 * Checks what the plug-in does when scenes load: SG_ maps get a pathfinding graph sized from the
 * map, and their water gets the injector's material. Named maps get their own set of secret
 * prefabs under a Secrets root. A hero's secret unlocks only after all of its required secrets are
 * saved.
 */
using System.Linq;
using ChinesedynastiesDD;
using Landfall.TABS;
using Pathfinding;
using UnityEngine;
using Xunit;

public class MapTests
{
    [Fact]
    public void An_SG_map_gets_a_scanned_graph_sized_from_the_map_and_the_injector_material_on_its_water()
    {
        // Reading Game.Faction runs Game's static constructor first, so the plug-in is loaded
        // before any scene here loads.
        Assert.NotNull(Game.Faction);
        var material = new Material(Shader.Find("Standard"));
        // FindObjectsOfTypeAll also returns inactive objects, so the injector is found wherever it
        // sits; the water is later expected to hold this exact instance.
        Resources.FindObjectsOfTypeAll<SecretSceneInjector>()[0].material = material;
        var grid = new GameObject("AStar_Lvl1_Grid");
        grid.AddComponent<AstarPath>();
        // The grid starts inactive so the assertion below can show that the scene load turned it
        // on.
        grid.SetActive(false);
        var map = new GameObject("Map");
        map.AddComponent<MapSettings>().m_mapRadius = 80;
        var water = new GameObject("Water");
        water.AddComponent<MeshRenderer>();
        EngineHost.LoadScene("SG_Lake", grid, map, water);
        RecastGraph graph = grid.GetComponent<AstarPath>().scannedGraph;
        Assert.True(grid.activeSelf);
        // The radius of 80 gives 2 × 80 = 160 across x and z, and 80 for the height.
        Assert.Equal(new Vector3(160, 80, 160), graph.forcedBoundsSize);
        Assert.Equal((0.1f, 0.3f, 0.2f), (graph.minRegionSize, graph.characterRadius, graph.cellSize));
        Assert.Same(material, water.GetComponent<MeshRenderer>().material);

        // With no Map object in the scene, the graph is never scanned and stays null.
        var lonelyGrid = new GameObject("AStar_Lvl1_Grid");
        lonelyGrid.AddComponent<AstarPath>();
        EngineHost.LoadScene("SG_NoMap", lonelyGrid);
        Assert.Null(lonelyGrid.GetComponent<AstarPath>().scannedGraph);
    }

    [Fact]
    public void Each_named_map_gets_its_secrets()
    {
        Assert.NotNull(Game.Faction);
        var expected = new (string map, string[] secrets)[]
        {
            ("00_Simulation_Day_VC", new[] { "DAO_UNLOCK", "QINWANG_UNLOCK", "地图" }),
            ("05_AsiaTemple_VC", new[] { "BINGMAYONG_UNLOCK", "qlyyd 1", "Unlock_MonkeyKing", "石狮子 (1)", "石狮子 (2)", "灯笼1", "灯笼2" }),
            ("00_Lvl2_Halloween_VC", new[] { "SENGLV_UNLOCK" }),
            ("02_Lvl2_Farmer_VC", new[] { "CAISHEN_UNLOCK" }),
            ("03_Lvl1_Ancient_VC", new[] { "HOUYI_UNLOCK" }),
        };
        foreach (var (map, secrets) in expected)
        {
            // Exactly one root named Secrets must exist; its children must match the list in
            // order, each with Unity's "(Clone)" suffix.
            GameObject holder = Assert.Single(EngineHost.LoadScene(map).GetRootGameObjects(), g => g.name == "Secrets");
            Assert.Equal(secrets.Select(s => s + "(Clone)"), Enumerable.Range(0, holder.transform.childCount).Select(i => holder.transform.GetChild(i).name));
        }
        GameObject mapPrefab = Game.Child(EngineHost.LoadScene("00_Simulation_Day_VC").GetRootGameObjects().First(g => g.name == "Secrets").transform, "地图(Clone)");
        Assert.Equal((18.9f, 0.45f, false), (mapPrefab.transform.position.y, mapPrefab.transform.localScale.x, mapPrefab.GetComponent<Rigidbody>().useGravity));
        // A map that is not in the list gets no Secrets root at all.
        Assert.DoesNotContain(EngineHost.LoadScene("01_Other_VC").GetRootGameObjects(), g => g.name == "Secrets");
    }

    [Fact]
    public void A_hero_unlocks_once_all_its_required_secrets_are_found()
    {
        Game.Battle();
        var save = ServiceLocator.GetService<ISaveLoaderService>();
        save.UnlockSecret("QINWANG_UNLOCK");
        // Two steps of 0.1 s give the checker time to run before the unlock is read.
        Game.Frames(0.2f);
        Assert.False(save.HasUnlockedSecret("秦王"));
        save.UnlockSecret("地图");
        Game.Frames(0.2f);
        Assert.True(save.HasUnlockedSecret("秦王"));
        // Unlocking one hero must not unlock another hero whose secrets are still missing.
        Assert.False(save.HasUnlockedSecret("兵马俑"));
    }
}
