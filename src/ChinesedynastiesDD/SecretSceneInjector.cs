/*
 * Adjusts scenes as they load, keyed on the scene's name. The constructor subscribes SceneLoaded
 * to SceneManager.sceneLoaded, so the handler runs on every scene load after ModLoader adds this
 * component. In scenes whose name contains SG_, the water material is replaced and a recast
 * navmesh is built over the map. A few named scenes also get bundle prefabs spawned under a new
 * root called Secrets.
 */
using Landfall.TABS;
using Pathfinding;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ChinesedynastiesDD
{
    public class SecretSceneInjector:MonoBehaviour
    {
        public Material material;
        public SecretSceneInjector()=> SceneManager.sceneLoaded += this.SceneLoaded;
        public void SceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
        {
            if (scene.name.Contains("SG_"))
            {
                GameObject gameObject = null;
                GameObject gameObject2 = null;
                // Only root objects are matched, by exact name, and if two share a name the last
                // one found is kept.
                foreach (GameObject gameObject3 in scene.GetRootGameObjects())
                {
                    if (gameObject3.name == "AStar_Lvl1_Grid") gameObject = gameObject3;
                    if (gameObject3.name == "Map") gameObject2 = gameObject3;
                    if (gameObject3.name == "Water") gameObject3.GetComponent<MeshRenderer>().material = this.material;
                }
                // The navmesh is built only when both the grid and the map were found, while the
                // water swap above needs neither.
                if (gameObject != null && gameObject2 != null)
                {
                    // The search includes inactive children because the grid object may be
                    // disabled, and it is switched on before the graph is added.
                    AstarPath componentInChildren = gameObject.GetComponentInChildren<AstarPath>(true);
                    gameObject.SetActive(true);
                    componentInChildren.data.AddGraph(typeof(RecastGraph));
                    componentInChildren.data.recastGraph.minRegionSize = 0.1f;
                    componentInChildren.data.recastGraph.characterRadius = 0.3f;
                    componentInChildren.data.recastGraph.cellSize = 0.2f;
                    // Bounds span twice the map's radius: with radius 100 and Y multiplier 0.5 the
                    // box is 200 by 100 by 200.
                    componentInChildren.data.recastGraph.forcedBoundsSize = new Vector3(gameObject2.GetComponent<MapSettings>().m_mapRadius, gameObject2.GetComponent<MapSettings>().m_mapRadius * gameObject2.GetComponent<MapSettings>().mapRadiusYMultiplier, gameObject2.GetComponent<MapSettings>().m_mapRadius) * 2;
                    // Scanning comes last so the graph is built with the settings above: 0.2-unit
                    // cells, a 0.3-unit agent radius and the forced bounds.
                    componentInChildren.Scan();
                }
            }
            if (scene.name == "00_Simulation_Day_VC")
            {
                GameObject gameObject = new GameObject
                {
                    name = "Secrets"
                };
                // Passing true keeps each prefab's own world position instead of offsetting it by
                // the parent.
                Object.Instantiate<GameObject>(Chinesedynasties.ModLoader.MainBundle.LoadAsset<GameObject>("DAO_UNLOCK"), gameObject.transform, true);
                Object.Instantiate<GameObject>(Chinesedynasties.ModLoader.MainBundle.LoadAsset<GameObject>("QINWANG_UNLOCK"), gameObject.transform, true);
                GameObject mapPrefab = Object.Instantiate<GameObject>(Chinesedynasties.ModLoader.MainBundle.LoadAsset<GameObject>("地图"), gameObject.transform, true);
                mapPrefab.transform.localScale *= 0.45f;
                mapPrefab.transform.position=new Vector3(0f, 18.9f, 0f);              
                // The map model, scaled to 45 percent, gets a rigidbody with no gravity and a mass
                // of ten billion. It therefore hangs at height 18.9, and collisions barely move
                // it.
                mapPrefab.AddComponent<Rigidbody>();
                mapPrefab.GetComponent<Rigidbody>().useGravity = false;
                mapPrefab.GetComponent<Rigidbody>().mass = 10000000000f;
            }
            // Each scene check is a separate if, so at most one of these named branches matches a
            // scene, and it can run after the SG_ branch.
            if (scene.name == "05_AsiaTemple_VC")
            {
                GameObject gameObject = new GameObject
                {
                    name = "Secrets"
                };
                // Each asset is looked up by its name in the bundle. A missing name makes
                // LoadAsset return null, and Instantiate then throws.
                Object.Instantiate<GameObject>(Chinesedynasties.ModLoader.MainBundle.LoadAsset<GameObject>("BINGMAYONG_UNLOCK"), gameObject.transform, true);
                Object.Instantiate<GameObject>(Chinesedynasties.ModLoader.MainBundle.LoadAsset<GameObject>("qlyyd 1"), gameObject.transform, true);
                Object.Instantiate<GameObject>(Chinesedynasties.ModLoader.MainBundle.LoadAsset<GameObject>("Unlock_MonkeyKing"), gameObject.transform, true);
                Object.Instantiate<GameObject>(Chinesedynasties.ModLoader.MainBundle.LoadAsset<GameObject>("石狮子 (1)"), gameObject.transform, true);
                Object.Instantiate<GameObject>(Chinesedynasties.ModLoader.MainBundle.LoadAsset<GameObject>("石狮子 (2)"), gameObject.transform, true);
                Object.Instantiate<GameObject>(Chinesedynasties.ModLoader.MainBundle.LoadAsset<GameObject>("灯笼1"), gameObject.transform, true);
                Object.Instantiate<GameObject>(Chinesedynasties.ModLoader.MainBundle.LoadAsset<GameObject>("灯笼2"), gameObject.transform, true);
            }
            if (scene.name == "00_Lvl2_Halloween_VC")
            {
                GameObject gameObject = new GameObject
                {
                    name = "Secrets"
                };
                Object.Instantiate<GameObject>(Chinesedynasties.ModLoader.MainBundle.LoadAsset<GameObject>("SENGLV_UNLOCK"), gameObject.transform, true);
            }
            if (scene.name == "02_Lvl2_Farmer_VC")
            {
                GameObject gameObject = new GameObject
                {
                    name = "Secrets"
                };
                Object.Instantiate<GameObject>(Chinesedynasties.ModLoader.MainBundle.LoadAsset<GameObject>("CAISHEN_UNLOCK"), gameObject.transform, true);
            }
            if (scene.name == "03_Lvl1_Ancient_VC")
            {
                GameObject gameObject = new GameObject
                {
                    name = "Secrets"
                };
                Object.Instantiate<GameObject>(Chinesedynasties.ModLoader.MainBundle.LoadAsset<GameObject>("HOUYI_UNLOCK"), gameObject.transform, true);
            }
        }
    }
}
