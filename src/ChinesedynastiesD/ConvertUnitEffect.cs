/*
 * A weapon hit turns a badly hurt or dead unit into a copy that fights for the other side.
 * DoEffect takes the Unit at the root of the hit transform, marks it, kills it, spawns a copy of
 * its blueprint at the collision point, and recolours every material of the copy. ConvertedMarker
 * has no members and only serves as a flag on converted bodies.
 */
using UnityEngine;
using System.Collections.Generic;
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
    public class ConvertUnitEffect : CollisionWeaponEffect {
        public override void DoEffect(Transform hitTransform, Collision collision) {
            Unit x = hitTransform.transform.root.GetComponent<Unit>();
            // For example, with maxHealth 1000, any unit with health under 500 is converted. A
            // body carries a ConvertedMarker once converted, so further hits don't convert it again.
            if ((x.data.health < x.data.maxHealth * 0.5f || x.data.Dead) && !x.GetComponent<ConvertedMarker>()) {
                x.gameObject.AddComponent<ConvertedMarker>();
                x.dead = true;
                x.data.Dead = true;

                x.data.healthHandler.Die(true);
                // The blueprint is copied so that the base swap below changes only this spawn and
                // not the blueprint the hit unit shares with others.
                UnitBlueprint unitBlueprint2 = UnityEngine.Object.Instantiate<UnitBlueprint>(x.unitBlueprint);

                // A copy built on the base stored under "Stiffy" in the loader's "bases" table
                // gets the "Humanoid" base instead; any other base is kept.
                if (unitBlueprint2.UnitBase == (GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["bases"]["Stiffy"]) {
                    unitBlueprint2.UnitBase = ((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["bases"]["Humanoid"]);
                }
                // Red becomes Blue and any other team becomes Red. Spawn returns the spawned
                // objects, and each one's renderers are tinted below.
                GameObject[] array = unitBlueprint2.Spawn(collision.transform.position, collision.transform.rotation, (x.data.team == Team.Red) ? Team.Blue : Team.Red, 1f);
                foreach (var bs in array) {
                    foreach (var r in bs.GetComponentsInChildren<Renderer>()) {
                        foreach (var m in r.materials) {
                            m.color = new Color(2, 1.686274504f, 0);
                        }
                    }
                }

            }
        }




    }
    public class ConvertedMarker : MonoBehaviour {
    }
}
