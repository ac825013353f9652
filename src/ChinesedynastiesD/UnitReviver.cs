/*
 * Gives units special behaviour picked by blueprint name in Start and Update. The unit named "圣僧侣"
 * loses gravity on all its rigidbodies. The unit named "兵马俑" is revived: Start registers Die with
 * its HealthHandler, Die starts ReviveRoutine, and one second later a copy of the same blueprint
 * is spawned in the dead body's pose, the body is killed and destroyed, and the copy's own
 * UnitReviver is removed. The unit named "秦王", every needC seconds, applies a heal effect to
 * allies and a fire effect to nearby enemies.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;


using Object = UnityEngine.Object;
using Ped = UnityEngine.Physics;

using Landfall.TABS;
using Landfall.TABS.GameMode;
using Landfall.TABS.GameMode.Interactables;
using Landfall.TABS.AI.Air;
using Landfall.TABS.Workshop;
using System.Reflection;

using BepInEx;
namespace ChinesedynastiesD {
    public class UnitReviver : MonoBehaviour {

        /// <summary>
        /// Seconds between the heal and fire passes in Update, counted in nowC.
        /// </summary>
        private float needC = 3;
        private HealthHandler healthHandler;
        private UnitSounds sounds;
        public GameObject unitBase;
        public GameObject AssetPool;
        void Start() {
            // Gravity is turned off on every rigidbody of this unit, so nothing pulls its ragdoll
            // down.
            if (GetComponent<Unit>().unitBlueprint.Entity.Name == "圣僧侣") {
                foreach (var rigidbody in GetComponent<Unit>().data.allRigs.AllRigs) {
                    rigidbody.useGravity = false;
                }
            }
            if (GetComponent<Unit>().unitBlueprint.Entity.Name == "兵马俑") {
                this.AssetPool = new GameObject();
                this.AssetPool.SetActive(false);
                // The pool has no children yet, so only the pool object itself gets
                // HideAndDontSave here.
                this.SetFlagsChildren(this.AssetPool.transform, HideFlags.HideAndDontSave);
                // sounds and healthHandler are set only for the revivable unit; ReviveRoutine uses
                // sounds for the death and vocal sounds.
                this.sounds = transform.root.GetComponentInChildren<UnitSounds>();
                this.healthHandler = this.transform.root.GetComponentInChildren<HealthHandler>();
                // The HealthHandler calls Die when this unit dies, which starts the revive.
                this.healthHandler.AddDieAction(new Action(Die));
                this.GetComponent<Unit>().data.hasBeenRevived = true;
                GetComponent<Unit>().data.healthHandler.willBeRewived = true;
            }
        }
        public void Die() {
            // The coroutine is started by its name as a string, so that string must match the
            // method name ReviveRoutine.
            this.StartCoroutine("ReviveRoutine");
        }
        public IEnumerator ReviveRoutine() {
            // The body lies dead for one second before the copy appears.
            yield return new WaitForSeconds(1);
            LandfallUnitDatabase.GetDatabase();

            // The blueprint copy made below is parented to this holder, which has DontSave.
            GameObject gameObject = new GameObject();
            gameObject.name = "s";
            gameObject.hideFlags = HideFlags.DontSave;
            // baseu is the Unit on the root of this hierarchy, the dying body whose pose and team
            // data the copy takes.
            Unit baseu = this.transform.root.GetComponentInParent<Unit>();
            string guid = Guid.NewGuid().ToString();


            ServiceLocator.GetService<ParticlePlayer>().PlayEffect(3, baseu.GetComponent<Unit>().data.torso.position, Vector3.up, null);
            ServiceLocator.GetService<ParticlePlayer>().PlayEffect(3, baseu.GetComponent<Unit>().data.head.position, Vector3.up, null);
            // The blueprint is copied, then base, weapons, props, size, mass and weapon data are
            // set again from this unit's blueprint and health from baseu's, so the copy spawns as
            // the same unit.
            UnitBlueprint unitBlueprint = Object.Instantiate<UnitBlueprint>(this.GetComponent<Unit>().unitBlueprint, gameObject.transform);
            this.sounds.PlayDeathSound(3, baseu.data.head.position);
            this.sounds.PlayVocalSound(1, 3, baseu.data.head.position);
            unitBlueprint.UnitBase = this.GetComponent<Unit>().unitBlueprint.UnitBase;
            unitBlueprint.RightWeapon = this.GetComponent<Unit>().unitBlueprint.RightWeapon;
            unitBlueprint.sizeMultiplier = this.GetComponent<Unit>().unitBlueprint.sizeMultiplier;
            unitBlueprint.maxSizeRandom = this.GetComponent<Unit>().unitBlueprint.maxSizeRandom;
            unitBlueprint.minSizeRandom = this.GetComponent<Unit>().unitBlueprint.minSizeRandom;
            unitBlueprint.massMultiplier = this.GetComponent<Unit>().unitBlueprint.massMultiplier;
            unitBlueprint.health = baseu.unitBlueprint.health;
            unitBlueprint.LeftWeapon = this.GetComponent<Unit>().unitBlueprint.LeftWeapon;
            unitBlueprint.m_props = this.GetComponent<Unit>().unitBlueprint.m_props;
            unitBlueprint.m_propData = this.GetComponent<Unit>().unitBlueprint.m_propData;
            unitBlueprint.RightWeaponData = this.GetComponent<Unit>().unitBlueprint.RightWeaponData;




            // The copy spawns at the body's main rig on this unit's team, and below the first
            // returned object is taken as the copy's unit.
            GameObject[] collection = unitBlueprint.Spawn(baseu.data.mainRig.position, baseu.data.mainRig.rotation, this.GetComponent<Unit>().Team, 1f);

            baseu.data.Dead = true;
            SoundPlayer service = ServiceLocator.GetService<SoundPlayer>();

            // The blueprint's vocalRef field is read by name through SLMA.s.GetField and played at
            // the body's position.
            string text = (string)SLMA.s.GetField<UnitBlueprint>(baseu.unitBlueprint, "vocalRef");
            float volumeMultiplier = 1f;
            Vector3 position = baseu.transform.position;
            SoundEffectVariations.MaterialType materialType = default(SoundEffectVariations.MaterialType);
            service.PlaySoundEffect(text, volumeMultiplier, position, materialType, null, 1f);



            // Clears the revive flags on the copy and removes its own UnitReviver, whose Start
            // would set them again and add the die action, so when the copy dies it stays dead.
            // This is what limits the revive to once.
            collection[0].GetComponent<Unit>().data.hasBeenRevived = false;
            collection[0].GetComponent<Unit>().data.healthHandler.willBeRewived = false;
            Object.Destroy(collection[0].GetComponent<UnitReviver>());

            // Each rigidbody of the copy takes the position, rotation, scale and velocity of the
            // body's rigidbody at the same index, so the copy starts in the body's pose and
            // motion; this needs both rig arrays in the same order, and the body's array at least
            // as long as the copy's.
            Rigidbody[] allRigs = collection[0].GetComponent<Unit>().data.allRigs.AllRigs;
            Rigidbody[] allRigs2 = baseu.data.allRigs.AllRigs;
            for (int i = 0; i < allRigs.Length; i++) {
                allRigs[i].transform.position = allRigs2[i].transform.position;
                allRigs[i].transform.rotation = allRigs2[i].transform.rotation;
                allRigs[i].transform.localScale = allRigs2[i].transform.localScale;
                allRigs[i].velocity = allRigs2[i].velocity;
            }



            // A weapon is moved only when both the body and the copy hold one in that hand, and a
            // body weapon whose hand is not Idle is unparented, so it stays in the scene when the
            // body is destroyed below.
            if (baseu.WeaponHandler.rightWeapon != null && collection[0].GetComponent<Unit>().WeaponHandler.rightWeapon != null)
            {
                collection[0].GetComponent<Unit>().WeaponHandler.rightWeapon.transform.position = baseu.WeaponHandler.rightWeapon.transform.position;
                collection[0].GetComponent<Unit>().WeaponHandler.rightWeapon.transform.rotation = baseu.WeaponHandler.rightWeapon.transform.rotation;
                if (baseu.holdingHandler.rightHandActivity != HoldingHandler.HandActivity.Idle)
                    baseu.WeaponHandler.rightWeapon.transform.SetParent(null);
            }
            if ((baseu.WeaponHandler.leftWeapon != null && collection[0].GetComponent<Unit>().WeaponHandler.leftWeapon != null))
            {
                collection[0].GetComponent<Unit>().WeaponHandler.leftWeapon.transform.position = baseu.WeaponHandler.leftWeapon.transform.position;
                collection[0].GetComponent<Unit>().WeaponHandler.leftWeapon.transform.rotation = baseu.WeaponHandler.leftWeapon.transform.rotation;
                if (baseu.holdingHandler.leftHandActivity != HoldingHandler.HandActivity.Idle)
                    baseu.WeaponHandler.leftWeapon.transform.SetParent(null);
            }


            // The body is marked dead and both revive flags cleared before Die(true) is called and
            // its GameObject destroyed.
            baseu.data.Dead = true;
            baseu.dead = true;
            baseu.data.healthHandler.willBeRewived = false;
            baseu.data.hasBeenRevived = false;
            baseu.data.healthHandler.Die(true);
            UnityEngine.Object.Destroy(baseu.gameObject);
            yield break;
        }
        public UnitBlueprint CreateUnit(string name, Sprite sprite)
        {
            // Copies the first blueprint in the "Units" list given by SLMATool.super组, gives it
            // the passed name and icon and a new ID, and registers it in both the unit database
            // and that list.
            UnitBlueprint unitBlueprint = UnityEngine.Object.Instantiate<UnitBlueprint>(SLMATool.super组<UnitBlueprint>("Units")[0]);
            unitBlueprint.Entity.Name = name;
            unitBlueprint.Entity.SpriteIcon = sprite;
            unitBlueprint.Entity.GUID = DatabaseID.NewID();
            LandfallUnitDatabase.GetDatabase().AddUnitWithID(unitBlueprint);
            SLMATool.super组<UnitBlueprint>("Units").Add(unitBlueprint);
            return unitBlueprint;
        }
        /// <summary>
        /// Sets the flag on this object and then on every descendant, depth first.
        /// </summary>
        public void SetFlagsChildren(Transform child, HideFlags flag)
        {
            child.gameObject.hideFlags = flag;
            int childCount = child.childCount;

            for (int i = 0; i < childCount; i++)
            {
                this.SetFlagsChildren(child.GetChild(i), flag);
            }
        }

        private float nowC;

        public void Update()
        {
            // Only the unit with this name runs the timed passes.
            if (GetComponent<Unit>().unitBlueprint.Entity.Name == "秦王")
            {
                // Time accumulates until it reaches needC; the count starts again only when a
                // pass has run to its end, so a pass cut short goes on the next frame.
                this.nowC += Time.deltaTime;
                if (this.nowC >= this.needC)
                {
                    // Allies are all Units in the scene on this unit's team within 999 units of
                    // its position, this unit included.
                    foreach (Unit unit in (from unit in UnityEngine.Object.FindObjectsOfType<Unit>().Cast<Unit>()
                                           where Vector3.Distance(unit.data.hip.transform.position, base.transform.position) <= 999 && unit.Team == GetComponent<Unit>().Team
                                           select unit).ToArray<Unit>())
                    {
                        UnitEffectBase unitEffectBase = UnitEffectBase.AddEffectToTarget(unit.transform.gameObject, ((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["effects"]["1_E_Heal"]).GetComponent<UnitEffectBase>());
                        // When AddEffectToTarget gives null, a new heal effect object is made
                        // under the target's root, given this unit's team holder and started;
                        // return then leaves Update before the other targets and the nowC reset.
                        if (unitEffectBase == null) {
                            GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["effects"]["1_E_Heal"], unit.transform.root);
                            gameObject.transform.position = unit.transform.position;
                            gameObject.transform.rotation = Quaternion.LookRotation(unit.data.mainRig.position);
                            unitEffectBase = gameObject.GetComponent<UnitEffectBase>();
                            TeamHolder.AddTeamHolder(gameObject, base.transform.root.gameObject);
                            unitEffectBase.DoEffect();
                            return;
                        }
                        else {
                            // Otherwise the effect already on the target is turned and pinged, and
                            // the loop goes on to the next unit.
                            unitEffectBase.transform.rotation = Quaternion.LookRotation(unit.data.mainRig.position);
                            unitEffectBase.Ping();
                        }
                    }
                    // Enemies within 15 units get the fire effect in the same way as allies get
                    // the heal.
                    foreach (Unit unit in (from unit in UnityEngine.Object.FindObjectsOfType<Unit>().Cast<Unit>()
                                           where Vector3.Distance(unit.data.hip.transform.position, base.transform.position) <= 15 && unit.Team != GetComponent<Unit>().Team
                                           select unit).ToArray<Unit>())
                    {
                        UnitEffectBase unitEffectBase = UnitEffectBase.AddEffectToTarget(unit.transform.gameObject, ((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["effects"]["6__E_FireArrowEffect"]).GetComponent<UnitEffectBase>());
                        if (unitEffectBase == null) {
                            GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["effects"]["6__E_FireArrowEffect"], unit.transform.root);
                            gameObject.transform.position = unit.transform.position;
                            gameObject.transform.rotation = Quaternion.LookRotation(unit.data.mainRig.position);
                            unitEffectBase = gameObject.GetComponent<UnitEffectBase>();
                            TeamHolder.AddTeamHolder(gameObject, base.transform.root.gameObject);
                            unitEffectBase.DoEffect();
                            return;
                        }
                        else
                        {
                            unitEffectBase.transform.rotation = Quaternion.LookRotation(unit.data.mainRig.position);
                            unitEffectBase.Ping();
                        }

                    }
                    // Reached only when both loops finish without an early return, so the next
                    // pass waits a full needC.
                    this.nowC = 0;

                }

            }
        }
        // The pool is HideAndDontSave, so it would outlive the scene; it goes with this component.
        void OnDestroy() {
            Object.Destroy(this.AssetPool);
        }
    }
}
