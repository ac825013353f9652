/*
 * Makes a clone unit copy a source unit's pose each frame. Every rigidbody takes the rotation and
 * velocity of the source rigidbody with the same index, and the right weapon copies its rotation.
 * Start scales the clone's right weapon by 2.5. Once the source's dead flag is set, the component
 * removes itself. CloneMarker is an empty tag that LastStand checks for.
 */
using Landfall.TABS;
using UnityEngine;

namespace ChinesedynastiesD
{
    public class CloneMirror : MonoBehaviour
    {
        public Unit unit;
        public void Update()
        {
            Rigidbody[] cloneRigs = this.GetComponent<Unit>().data.allRigs.AllRigs;
            Rigidbody[] sourceRigs = unit.data.allRigs.AllRigs;
            // The loop runs over the clone's rig count, so the source needs at least as many rigs
            // in the same order.
            for (int x = 0; x < cloneRigs.Length; x++)
            {
                cloneRigs[x].transform.rotation = sourceRigs[x].transform.rotation;
                cloneRigs[x].velocity = sourceRigs[x].velocity;

            }
            this.GetComponent<Unit>().WeaponHandler.rightWeapon.transform.rotation = unit.WeaponHandler.rightWeapon.transform.rotation;
            if (unit.dead == true) Destroy(this.GetComponent<CloneMirror>());
        }

        public void Start()
        {
            this.GetComponent<Unit>().WeaponHandler.rightWeapon.transform.localScale *= 2.5f;
        }
    }
    public class CloneMarker : MonoBehaviour
    {
        public void Start()
        {
        }
    }
}
