/*
 * A spinning object rises for eight seconds, sets off a large explosion, and removes itself two
 * seconds later. Update drives all of it from the time field, one frame at a time. OnDestroy adds
 * a smaller explosion whenever the object goes away, whatever destroyed it.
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
    public class TimedExplosion : MonoBehaviour {
        /// <summary>
        /// Seconds from start to the main blast; the object is removed at C + 2.
        /// </summary>
        private float C = 8;
        private float time;
        public void Update()
        {
            // Turns 180 degrees per second around the object's local up axis.
            this.gameObject.transform.Rotate(Vector3.up * (Time.deltaTime * 180));
            float num = Time.deltaTime * 1;
            time += Time.deltaTime;
            // The second test holds only on the frame whose step crosses C: at 60 frames per
            // second time goes from about 7.99 to 8.006, and on the next frame time minus
            // deltaTime is already past 8, so the blast fires once.
            if (time >= C && time - Time.deltaTime < C)
            {

                var bo = GameObject.Instantiate((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["explosions"]["E_Explosion_MGL"], transform);
                bo.transform.localScale *= 14;
                // Drops the explosion 5 units below this object.
                bo.transform.position = new Vector3(bo.transform.position.x, bo.transform.position.y - 5, bo.transform.position.z);

                // The explosion takes its damage from the prefab value times 25, and its radius
                // times 14 to match the 14× scale.
                bo.GetComponentInChildren<Explosion>().damage *= 25;
                bo.GetComponentInChildren<Explosion>().radius *= 14;
            }
            // Ten seconds after start the object is destroyed, which runs OnDestroy.
            if (time >= C + 2)
            {
                UnityEngine.Object.Destroy(base.gameObject);
            }


            // Rises by num, one unit per second, so the object is about 8 units above its start
            // when the blast fires.
            this.gameObject.transform.position =new Vector3(this.gameObject.transform.position.x,this.gameObject.transform.position.y+ num, this.gameObject.transform.position.z);
        }
        /// <summary>
        /// Leaves a closing explosion when the object is destroyed.
        /// </summary>
        public void OnDestroy()
        {
            var bo = GameObject.Instantiate((GameObject)((Dictionary<string, Dictionary<string, object>>)SLMALoader.SDic)["explosions"]["E_Explosion_MGL"], transform);
            // Scale and radius grow by 4 here against 14 for the main blast, while damage takes
            // the same factor of 25.
            bo.transform.localScale *= 4;
            bo.GetComponentInChildren<Explosion>().damage *= 25;
            bo.GetComponentInChildren<Explosion>().radius *= 4;
        }
    }
}
