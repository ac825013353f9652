/*
 * Two components that alter their host's spawned abilities, each acting only when the root unit's
 * blueprint entity name equals a fixed string. DaoistMasterBlast swaps the SpawnObject's prefab
 * for a clone carrying a far stronger, invisible explosion with an extra bundle model attached.
 * DaoistEnhancer lengthens two protective timers and widens the spawn burst.
 */
using Landfall.TABS;
using UnityEngine;
namespace ChinesedynastiesD
{
    public class DaoistMasterBlast : MonoBehaviour
    {
        GameObject holder;

        public void Start()
        {
            if (base.transform.root.GetComponent<Unit>().unitBlueprint.Entity.Name == "道长")
            {
                // Inactive, unsaved holder so the cloned prefab stays dormant and the shared asset
                // is not modified for every other user of it; OnDestroy removes it.
                GameObject gameObject = holder = new GameObject();            
                gameObject.SetActive(false);
                gameObject.hideFlags = HideFlags.DontSave;
                // The clone sits under the inactive holder, so it stays dormant itself, and the
                // copies SpawnObject makes from it carry the edits below.
                base.GetComponent<SpawnObject>().objectToSpawn = Object.Instantiate<GameObject>(base.GetComponent<SpawnObject>().objectToSpawn, gameObject.transform);
                base.GetComponent<SpawnObject>().objectToSpawn.GetComponentInChildren<Explosion>().damage *= 25f;
                // As an example, damage of 100 becomes 2500 and a radius of 3 becomes 2,999,997,
                // while the clone is shrunk to a thousandth of its scale.
                base.GetComponent<SpawnObject>().objectToSpawn.GetComponentInChildren<Explosion>().radius *= 999999f;
                base.GetComponent<SpawnObject>().objectToSpawn.transform.localScale *= 0.001f;
                Renderer[] componentsInChildren = base.GetComponent<SpawnObject>().objectToSpawn.GetComponentsInChildren<Renderer>();
                System.Type meshRendererType = typeof(MeshRenderer);
                System.Type rendererType = typeof(Renderer);
                System.Type skinnedRendererType = typeof(SkinnedMeshRenderer);
                // A renderer is disabled only when its exact type is Renderer, MeshRenderer or
                // SkinnedMeshRenderer, so other subclasses such as particle or line renderers stay
                // visible.
                for (int n = 0; n < componentsInChildren.Length; n++) {
                    System.Type componentType = componentsInChildren[n].GetType();
                    if (componentType == rendererType || componentType == skinnedRendererType || componentType == meshRendererType) componentsInChildren[n].enabled = false;
                }
                // The bundle model D is placed at world (0, 4, 0) and parented with its world
                // position kept. It is then scaled by three and given this object's rotation.
                GameObject atom = Object.Instantiate<GameObject>(Chinesedynasties.ModLoader.MainBundle.LoadAsset<GameObject>("D"));
                atom.transform.position = new Vector3(Vector3.zero.x, Vector3.zero.y + 4f, Vector3.zero.z);
                atom.transform.SetParent(base.GetComponent<SpawnObject>().objectToSpawn.transform);
                atom.transform.localScale *= 3f;
                atom.transform.rotation = base.transform.rotation;
                atom.AddComponent<TimedExplosion>();
            }
        }

        public void OnDestroy()
        {
            Object.Destroy(holder);
        }
    }
    public class DaoistEnhancer : MonoBehaviour
    {
        public void Start()
        {
            if (base.transform.root.GetComponent<Unit>().unitBlueprint.Entity.Name == "道士")
            {
                // These components are read from this object, not from the root unit. The two
                // timers get 9,999,999 seconds, and the spawn becomes 12 objects with a spread of
                // 90.
                gameObject.GetComponent<UnitDontFallForSeconds>().seconds = 9999999f;
                gameObject.GetComponent<UnitDontTakeDamageForSeconds>().seconds = 9999999f;
                gameObject.GetComponent<SpawnObject>().numberToSpawn = 12;
                gameObject.GetComponent<SpawnObject>().spread = 90f;
            }
        }
    }
}
