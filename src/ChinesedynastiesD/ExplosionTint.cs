/*
 * On start, a unit whose blueprint has one fixed name gets the renderers of its first Explosion
 * child recoloured with only a green component; units with other names are left alone.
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
    public class ExplosionTint : MonoBehaviour {

        void Start() {
            if (transform.root.GetComponent<Unit>().unitBlueprint.Entity.Name == "武圣 关羽") {
                // Only the first Explosion found on this object or under it is used, and its
                // renderers, child ones included, are recoloured.
                Renderer[] componentsInChildren = GetComponentInChildren<Explosion>().GetComponentsInChildren<Renderer>();
                for (int i = 0; i < componentsInChildren.Length; i++) {
                    foreach (var r in componentsInChildren[i].materials) {
                        r.color = new Color(0, 9, 0);                     
                    }

                }
            }
        }
    }
}
