/*
 * Turns enemy units near this object into units on the owner's team. Start resolves the owning
 * Unit from the hierarchy root and starts GO, which only waits one second. Each routine waits one
 * second, then snapshots every unit whose hip is within 4 of this object and whose team differs
 * from the owner's. For each one it spawns a replacement on the owner's team at the enemy's main
 * rig. It copies the rig poses, velocities and weapon poses across, then kills and destroys the
 * original. The routines differ only in the replacement blueprint: a copy of this unit's blueprint
 * carrying the enemy's health, or the enemy's own blueprint.
 */
using System.Collections;
using Landfall.TABS;
using System.Linq;
using UnityEngine;

namespace ChinesedynastiesD
{
    public class EnemyConverter : MonoBehaviour
    {
        /// <summary>
        /// The Unit at the root of this hierarchy. Its team decides who counts as an enemy, and it
        /// is never converted itself.
        /// </summary>
        Unit owner;
        /// <summary>
        /// Set false in Start and not read by any method here.
        /// </summary>
        bool use;
        public void Start()
        {
            owner = this.transform.root.GetComponent<Unit>();
            use = false;
            // StartCoroutine with a string finds the method by name, so renaming GO without
            // updating this string stops the coroutine from starting.
            StartCoroutine("GO");
            Debug.Log("s");
        }

        /// <summary>
        /// The hip must be within 4 of this transform, inclusive: 4.0 qualifies and 4.01 does not.
        /// The unit must also not be the owner and must be on another team.
        /// </summary>
        bool IsEnemyInRange(Unit unit) => Vector3.Distance(unit.data.hip.transform.position, this.transform.position) <= 4f && unit != owner && unit.Team != this.owner.Team;

        public IEnumerator GO()
        {
            // GO only waits one second and then ends, doing nothing else.
            yield return new WaitForSeconds(1);
        }

        /// <summary>
        /// Same condition as IsEnemyInRange. This is the one the routines below use.
        /// </summary>
        bool IsEnemyNearby(Unit unit) => Vector3.Distance(unit.data.hip.transform.position, this.transform.position) <= 4f && unit != owner && unit.Team != this.owner.Team;

        IEnumerator ConvertEnemiesRoutine()
        {
            yield return new WaitForSeconds(1);
            // ToArray takes a snapshot of the matching units, so destroying units inside the loop
            // does not disturb the enumeration.
            foreach (Unit unit in (from unit in FindObjectsOfType<Unit>().Cast<Unit>()
                                   where this.IsEnemyNearby(unit)
                                   select unit).ToArray<Unit>())
            {
                // Repeats the filter's team condition, so every unit in the snapshot passes it.
                if (unit.Team != this.owner.Team)
                {
                    // GetComponent looks on this object, not the root used for owner, so this
                    // component must sit on the Unit object itself.
                    UnitBlueprint versionUnitBlueprint = GameObject.Instantiate(this.GetComponent<Unit>().unitBlueprint, this.gameObject.transform);
                    // The following fields come from this unit's blueprint, so the replacement
                    // looks and fights like this unit.
                    versionUnitBlueprint.UnitBase = this.GetComponent<Unit>().unitBlueprint.UnitBase;
                    versionUnitBlueprint.RightWeapon = this.GetComponent<Unit>().unitBlueprint.RightWeapon;
                    versionUnitBlueprint.sizeMultiplier = this.GetComponent<Unit>().unitBlueprint.sizeMultiplier;
                    versionUnitBlueprint.maxSizeRandom = this.GetComponent<Unit>().unitBlueprint.maxSizeRandom;
                    versionUnitBlueprint.minSizeRandom = this.GetComponent<Unit>().unitBlueprint.minSizeRandom;
                    versionUnitBlueprint.massMultiplier = this.GetComponent<Unit>().unitBlueprint.massMultiplier;
                    // Health is the one value taken from the enemy's blueprint. For example, an
                    // enemy built with 500 health yields a replacement with 500 health in this
                    // unit's form.
                    versionUnitBlueprint.health = unit.unitBlueprint.health;
                    versionUnitBlueprint.LeftWeapon = this.GetComponent<Unit>().unitBlueprint.LeftWeapon;
                    versionUnitBlueprint.m_props = this.GetComponent<Unit>().unitBlueprint.m_props;
                    versionUnitBlueprint.m_propData = this.GetComponent<Unit>().unitBlueprint.m_propData;
                    versionUnitBlueprint.RightWeaponData = this.GetComponent<Unit>().unitBlueprint.RightWeaponData;
                    // Spawns at the enemy's main rig position and rotation, on the owner's team,
                    // at size multiplier 1. Only the first returned object is used as the new
                    // unit.
                    GameObject[] NewUnit = versionUnitBlueprint.Spawn(unit.data.mainRig.position, unit.data.mainRig.rotation, this.owner.Team, 1f);
                    unit.data.Dead = true;
                    Rigidbody[] newRig = NewUnit[0].GetComponent<Unit>().data.allRigs.AllRigs;
                    Rigidbody[] thisrig = unit.data.allRigs.AllRigs;
                    // Rigs are matched by index, so both units need rig arrays in the same order,
                    // and the enemy needs at least as many rigs as the replacement.
                    for (int j = 0; j < newRig.Length; j++)
                    {
                        newRig[j].transform.position = thisrig[j].transform.position;
                        newRig[j].transform.rotation = thisrig[j].transform.rotation;
                        // Copying the scale as well as the position keeps a resized enemy's
                        // proportions on the replacement.
                        newRig[j].transform.localScale = thisrig[j].transform.localScale;
                        newRig[j].velocity = thisrig[j].velocity;
                    }
                    // A weapon pose is copied only when both the enemy and the replacement hold a
                    // weapon in that hand.
                    if (unit.WeaponHandler.rightWeapon != null)
                    {
                        if (NewUnit[0].GetComponent<Unit>().WeaponHandler.rightWeapon != null)
                        {
                            NewUnit[0].GetComponent<Unit>().WeaponHandler.rightWeapon.transform.position = unit.WeaponHandler.rightWeapon.transform.position;
                            NewUnit[0].GetComponent<Unit>().WeaponHandler.rightWeapon.transform.rotation = unit.WeaponHandler.rightWeapon.transform.rotation;
                            // If the enemy's hand is doing anything other than idling, its weapon
                            // is unparented. That keeps the weapon in the world when the enemy's
                            // object is destroyed below.
                            if (unit.holdingHandler.rightHandActivity != HoldingHandler.HandActivity.Idle)
                            {
                                unit.WeaponHandler.rightWeapon.transform.SetParent(null);
                            }
                        }
                    }
                    if (unit.WeaponHandler.leftWeapon != null)
                    {
                        if (NewUnit[0].GetComponent<Unit>().WeaponHandler.leftWeapon != null)
                        {
                            NewUnit[0].GetComponent<Unit>().WeaponHandler.leftWeapon.transform.position = unit.WeaponHandler.leftWeapon.transform.position;
                            NewUnit[0].GetComponent<Unit>().WeaponHandler.leftWeapon.transform.rotation = unit.WeaponHandler.leftWeapon.transform.rotation;
                            if (unit.holdingHandler.leftHandActivity != HoldingHandler.HandActivity.Idle)
                            {
                                unit.WeaponHandler.leftWeapon.transform.SetParent(null);
                            }
                        }
                    }
                    // Sets both dead flags and runs the death handling before the object is
                    // destroyed, so death logic runs while the unit still exists.
                    unit.data.Dead = true;
                    unit.dead = true;
                    unit.data.healthHandler.Die(true);
                    Destroy(unit.gameObject);
                }
            }
        }

        /// <summary>
        /// Spawns from the enemy's own blueprint, so the same unit type reappears on the owner's
        /// team with its pose carried over.
        /// </summary>
        IEnumerator ReplaceEnemiesRoutine()
        {

            yield return new WaitForSeconds(1);
            foreach (Unit unit in (from unit in FindObjectsOfType<Unit>().Cast<Unit>()
                                   where this.IsEnemyNearby(unit)
                                   select unit).ToArray<Unit>())
            {
                if (unit.Team != this.owner.Team)
                {
                    // The replacement inherits the enemy's type and stats unchanged. Only the team
                    // changes.
                    GameObject[] NewUnit = unit.unitBlueprint.Spawn(unit.data.mainRig.position, unit.data.mainRig.rotation, this.owner.Team, 1f);
                    unit.data.Dead = true;
                    Rigidbody[] newRig = NewUnit[0].GetComponent<Unit>().data.allRigs.AllRigs;
                    Rigidbody[] thisrig = unit.data.allRigs.AllRigs;
                    for (int j = 0; j < newRig.Length; j++)
                    {
                        newRig[j].transform.position = thisrig[j].transform.position;
                        newRig[j].transform.rotation = thisrig[j].transform.rotation;
                        newRig[j].transform.localScale = thisrig[j].transform.localScale;
                        newRig[j].velocity = thisrig[j].velocity;
                    }
                    if (unit.WeaponHandler.rightWeapon != null)
                    {
                        if (NewUnit[0].GetComponent<Unit>().WeaponHandler.rightWeapon != null)
                        {
                            NewUnit[0].GetComponent<Unit>().WeaponHandler.rightWeapon.transform.position = unit.WeaponHandler.rightWeapon.transform.position;
                            NewUnit[0].GetComponent<Unit>().WeaponHandler.rightWeapon.transform.rotation = unit.WeaponHandler.rightWeapon.transform.rotation;
                            if (unit.holdingHandler.rightHandActivity != HoldingHandler.HandActivity.Idle)
                            {
                                unit.WeaponHandler.rightWeapon.transform.SetParent(null);
                            }
                        }
                    }
                    if (unit.WeaponHandler.leftWeapon != null)
                    {
                        if (NewUnit[0].GetComponent<Unit>().WeaponHandler.leftWeapon != null)
                        {
                            NewUnit[0].GetComponent<Unit>().WeaponHandler.leftWeapon.transform.position = unit.WeaponHandler.leftWeapon.transform.position;
                            NewUnit[0].GetComponent<Unit>().WeaponHandler.leftWeapon.transform.rotation = unit.WeaponHandler.leftWeapon.transform.rotation;
                            if (unit.holdingHandler.leftHandActivity != HoldingHandler.HandActivity.Idle)
                            {
                                unit.WeaponHandler.leftWeapon.transform.SetParent(null);
                            }
                        }
                    }
                    unit.data.Dead = true;
                    unit.dead = true;
                    unit.data.healthHandler.Die(true);
                    Destroy(unit.gameObject);
                }
            }
        }
        /// <summary>
        /// Behaves like ReplaceEnemiesRoutine. The local variable holds the enemy's blueprint by
        /// reference, not a copy.
        /// </summary>
        IEnumerator ReplaceEnemiesWithUnitsRoutine()
        {
            yield return new WaitForSeconds(1);
            foreach (Unit unit in (from unit in FindObjectsOfType<Unit>().Cast<Unit>()
                                   where this.IsEnemyNearby(unit)
                                   select unit).ToArray<Unit>())
            {
                if (unit.Team != this.owner.Team)
                {
                    // Because this is a reference, any change made through versionUnitBlueprint
                    // would also change the enemy's blueprint asset.
                    UnitBlueprint versionUnitBlueprint = unit.unitBlueprint;
                    GameObject[] NewUnit = versionUnitBlueprint.Spawn(unit.data.mainRig.position, unit.data.mainRig.rotation, this.owner.Team, 1f);
                    unit.data.Dead = true;
                    Rigidbody[] newRig = NewUnit[0].GetComponent<Unit>().data.allRigs.AllRigs;
                    Rigidbody[] thisrig = unit.data.allRigs.AllRigs;
                    for (int j = 0; j < newRig.Length; j++)
                    {
                        newRig[j].transform.position = thisrig[j].transform.position;
                        newRig[j].transform.rotation = thisrig[j].transform.rotation;
                        newRig[j].transform.localScale = thisrig[j].transform.localScale;
                        newRig[j].velocity = thisrig[j].velocity;
                    }
                    if (unit.WeaponHandler.rightWeapon != null)
                    {
                        if (NewUnit[0].GetComponent<Unit>().WeaponHandler.rightWeapon != null)
                        {
                            NewUnit[0].GetComponent<Unit>().WeaponHandler.rightWeapon.transform.position = unit.WeaponHandler.rightWeapon.transform.position;
                            NewUnit[0].GetComponent<Unit>().WeaponHandler.rightWeapon.transform.rotation = unit.WeaponHandler.rightWeapon.transform.rotation;
                            if (unit.holdingHandler.rightHandActivity != HoldingHandler.HandActivity.Idle)
                            {
                                unit.WeaponHandler.rightWeapon.transform.SetParent(null);
                            }
                        }
                    }
                    if (unit.WeaponHandler.leftWeapon != null)
                    {
                        if (NewUnit[0].GetComponent<Unit>().WeaponHandler.leftWeapon != null)
                        {
                            NewUnit[0].GetComponent<Unit>().WeaponHandler.leftWeapon.transform.position = unit.WeaponHandler.leftWeapon.transform.position;
                            NewUnit[0].GetComponent<Unit>().WeaponHandler.leftWeapon.transform.rotation = unit.WeaponHandler.leftWeapon.transform.rotation;
                            if (unit.holdingHandler.leftHandActivity != HoldingHandler.HandActivity.Idle)
                            {
                                unit.WeaponHandler.leftWeapon.transform.SetParent(null);
                            }
                        }
                    }
                    unit.data.Dead = true;
                    unit.dead = true;
                    unit.data.healthHandler.Die(true);
                    Destroy(unit.gameObject);
                }
            }
        }
    }
}
