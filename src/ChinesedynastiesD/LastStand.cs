/*
 * Gives one named unit a one-time last-stand ability. Each frame it checks whether the owner's
 * blueprint has a fixed name, its health is at or below 40% of max, the ability is unused, and the
 * owner is not itself a clone. If so, it fires 300 strengthened explosions and puts a green copy
 * of the owner at every enemy's position. It also spawns a translucent green copy at 2.5 size that
 * mirrors the owner through CloneMirror.
 */
using Landfall.TABS;
using System.Linq;
using UnityEngine;

namespace ChinesedynastiesD
{
    public class LastStand : MonoBehaviour
    {
        /// <summary>
        /// Becomes true once the ability fires, so it fires at most once per component.
        /// </summary>
        bool use;
        Unit owner;
        public void Update()
        {

            // With maxHealth 1000, the ability fires at health 400 or lower. The CloneMirror and
            // CloneMarker checks stop clones built from the same blueprint from firing it.
            if (owner.unitBlueprint.Entity.Name == "武圣 关羽" && owner.data.health <= owner.data.maxHealth * 0.4 && !use && !owner.GetComponent<CloneMirror>() && !owner.GetComponent<CloneMarker>())
            {
                for (int x = 0; x < 300; x++)
                {
                    // Each explosion is parented to this transform at the owner's main rig,
                    // doubled in size, randomly rotated, with its damage multiplied by 25.
                    var explosion = Instantiate((GameObject)SLMALoader.SDic["explosions"]["E_Shout"], owner.data.mainRig.position, base.transform.rotation, base.transform);
                    explosion.transform.localScale *= 2f;
                    explosion.transform.rotation = Random.rotation;
                    explosion.GetComponentInChildren<Explosion>().damage *= 25;
                }
                // The 999 radius takes in practically every enemy on the field.
                foreach (Unit enemy in FindObjectsOfType<Unit>().Where(unit => Vector3.Distance(unit.data.hip.transform.position, this.transform.position) <= 999f && unit != owner && unit.Team != this.owner.Team).ToArray())
                {
                    if (enemy.Team != owner.Team)
                    {
                        // The copy spawns at the enemy's position on this unit's team at normal
                        // size. It is the same blueprint, so it carries its own LastStand, which is
                        // removed below.
                        var NUnit = owner.unitBlueprint.Spawn(enemy.data.mainRig.position, enemy.data.mainRig.rotation, owner.data.team, 1f).First();
                        foreach (Renderer rend in NUnit.GetComponentsInChildren<Renderer>())
                        {
                            foreach (Material mat in rend.materials)
                            {
                                mat.color = new Color(0 , 2.5f, 0);
                            }
                        }
                        // Each copy starts at 45% of its max health.
                        NUnit.GetComponent<Unit>().data.health = NUnit.GetComponent<Unit>().data.maxHealth * .45f;
                        // Removing the copy's LastStand keeps it from firing the ability again.
                        Destroy(NUnit.GetComponent<LastStand>());
                        Destroy(NUnit.GetComponent<Unit>().WeaponHandler.rightWeapon.gameObject.GetComponent<TrailRenderer>());
                        foreach (Rigidbody rigs in enemy.data.allRigs.AllRigs)
                        {
                            // The enemy itself, not the copy, loses gravity on every rigidbody.
                            rigs.useGravity = false;
                        }
                    }
                }
                // The 2.5-size copy keeps its own LastStand. The CloneMirror and CloneMarker added
                // next block that LastStand through the check above.
                GameObject Nunit = owner.unitBlueprint.Spawn(owner.data.mainRig.position, owner.data.mainRig.rotation, owner.data.team, 2.5f).First();
                Nunit.AddComponent<CloneMirror>().unit = owner;
                // CloneMarker stays after CloneMirror removes itself on the owner's death, so the
                // clone still cannot fire the ability.
                Nunit.AddComponent<CloneMarker>();
                Destroy(Nunit.GetComponent<Unit>().WeaponHandler.rightWeapon.gameObject.GetComponent<TrailRenderer>());
                // These settings switch the Standard shader to alpha blending, so the 0.1 alpha
                // renders as a faint translucent green.
                Material material = new Material(Shader.Find("Standard"));
                material.SetColor("_Color", new Color(0, 3f, 0, 0.1f));
                material.SetFloat("_Mode", 3f);
                material.SetInt("_SrcBlend", 5);
                material.SetInt("_DstBlend", 10);
                material.EnableKeyword("_ALPHABLEND_ON");
                material.renderQueue = 3000; 
                foreach (Renderer rend in Nunit.GetComponentsInChildren<Renderer>())
                {
                    rend.material = material;
                }
                use = true;
            }
        }
        public void Start()
        {
            // Update reads owner without a null check, so it depends on Start having resolved the
            // root Unit.
            owner = this.transform.root.GetComponent<Unit>();
            use = false;
        }
    }
}
