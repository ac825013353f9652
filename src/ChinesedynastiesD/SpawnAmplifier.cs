/*
 * For units with certain blueprint names, Start rewrites every SpawnObject on this object and its
 * children so each spawns an enlarged, tinted copy that follows the spawner. Each block runs the
 * same steps twice: first over components on this object, then over those on child objects. Each
 * spawn prefab is copied into the holder kept in collection, and OnDestroy removes that holder
 * with the copies under it.
 */
using UnityEngine;
using System;


using Object = UnityEngine.Object;
using Ped = UnityEngine.Physics;

using Landfall.TABS;
using Landfall.TABS.GameMode;
using Landfall.TABS.GameMode.Interactables;
using Landfall.TABS.AI.Air;
using Landfall.TABS.Workshop;

using BepInEx;
namespace ChinesedynastiesD {
    public class SpawnAmplifier : MonoBehaviour {
        GameObject collection;

        void Start() {
            // Either of these two names gets five spawns per trigger, spread 25, and a tint with
            // red and green but no blue.
            if (transform.root.GetComponent<Unit>().unitBlueprint.Entity.Name == "道士" || transform.root.GetComponent<Unit>().unitBlueprint.Entity.Name == "道长") {
                // An inactive holder keeps the prefab copies from being live in the scene.
                // DontSave keeps them out of saved data and alive past scene loads, so OnDestroy
                // removes the holder.
                collection = new GameObject();
                collection.SetActive(false);
                collection.hideFlags = HideFlags.DontSave;

                foreach (var rs in gameObject.GetComponents<SpawnObject>()) {
                    // The reference is replaced by a copy under the holder, so the scale and
                    // colour changes below touch only this unit's spawns and not the prefab other
                    // spawners share.
                    rs.objectToSpawn = Instantiate(rs.objectToSpawn, collection.transform);
                    rs.followMe = true;
                    rs.numberToSpawn = 5;
                    rs.spread = 25;
                    // This multiplies the copy's own scale: a prefab at scale 1 spawns at 1.5, one
                    // at 2 at 3.
                    rs.objectToSpawn.transform.localScale *= 1.5f;
                    Renderer[] componentsInChildren = rs.objectToSpawn.GetComponentsInChildren<Renderer>();
                    for (int i = 0; i < componentsInChildren.Length; i++) {

                        // Reading materials gives the renderer its own material instances, so the
                        // new colour stays on the copied prefab.
                        for (int j = 0; j < componentsInChildren[i].materials.Length; j++) {
                            componentsInChildren[i].materials[j].color = new Color(9, 9, 0);
                        }
                    }
                }
                // GetComponentsInChildren also returns components on this object itself. Those were
                // done above and are skipped, so their scale stays 1.5 and not 1.5 × 1.5.
                foreach (var rs in gameObject.GetComponentsInChildren<SpawnObject>()) {
                    if (rs.gameObject == gameObject) continue;
                    rs.objectToSpawn = Instantiate(rs.objectToSpawn, collection.transform);
                    rs.followMe = true;
                    rs.numberToSpawn = 5;
                    rs.spread = 25;
                    rs.objectToSpawn.transform.localScale *= 1.5f;
                    Renderer[] componentsInChildren = rs.objectToSpawn.GetComponentsInChildren<Renderer>();
                    for (int i = 0; i < componentsInChildren.Length; i++)
                    {

                        for (int j = 0; j < componentsInChildren[i].materials.Length; j++)
                        {
                            componentsInChildren[i].materials[j].color = new Color(9, 9, 0);
                        }
                    }
                }
            }
            // This name keeps each SpawnObject's own count and spread and uses a green-only tint;
            // the other steps match the block above.
            if (transform.root.GetComponent<Unit>().unitBlueprint.Entity.Name == "武圣 关羽")
            {
                collection = new GameObject();
                collection.SetActive(false);
                collection.hideFlags = HideFlags.DontSave;

                foreach (var rs in gameObject.GetComponents<SpawnObject>())
                {
                    rs.objectToSpawn = Instantiate(rs.objectToSpawn, collection.transform);
                    rs.followMe = true;
                    rs.objectToSpawn.transform.localScale *= 1.5f;
                    Renderer[] componentsInChildren = rs.objectToSpawn.GetComponentsInChildren<Renderer>();
                    for (int i = 0; i < componentsInChildren.Length; i++)
                    {

                        for (int j = 0; j < componentsInChildren[i].materials.Length; j++)
                        {
                            componentsInChildren[i].materials[j].color = new Color(0, 9, 0);
                        }
                    }
                }
                // The same skip as in the first block keeps components on this object from being
                // copied and scaled a second time.
                foreach (var rs in gameObject.GetComponentsInChildren<SpawnObject>())
                {
                    if (rs.gameObject == gameObject) continue;
                    rs.objectToSpawn = Instantiate(rs.objectToSpawn, collection.transform);
                    rs.followMe = true;
                    rs.objectToSpawn.transform.localScale *= 1.5f;
                    Renderer[] componentsInChildren = rs.objectToSpawn.GetComponentsInChildren<Renderer>();
                    for (int i = 0; i < componentsInChildren.Length; i++)
                    {

                        for (int j = 0; j < componentsInChildren[i].materials.Length; j++)
                        {
                            componentsInChildren[i].materials[j].color = new Color(0, 9, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Destroying the holder also destroys the prefab copies parented to it, which the changed
        /// SpawnObjects point at.
        /// </summary>
        void OnDestroy() {
            Destroy(collection);
        }
    }
}
