using Landfall.TABS;
using UnityEngine;

namespace ChinesedynastiesD
{
    public class DriftEffect : UnitEffectBase
    {
        public Transform waypoint;
        public Transform target;
        public float verticalOffset;
        public float depthOffset;

        public override void DoEffect()
        {
            // target is this effect's own transform, so the MoveTowards below moves the effect
            // object and not a unit.
            target = base.transform;
            GameObject s = new GameObject()
            {
                name = "s",
                hideFlags = HideFlags.DontSave
            };
            // The marker serves only this call and is destroyed at its end.
            s.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + 4.5f, base.transform.position.z - 5);
            waypoint = s.transform;
            float num = 2;
            // Runs once per call, so it moves at most 2 * deltaTime toward the marker and does not
            // reach it.
            target.localPosition = Vector3.MoveTowards(target.localPosition, waypoint.localPosition, num * Time.deltaTime);
            if (Vector3.Distance(waypoint.localPosition, target.localPosition) < 0.01f)
            {
                target.localPosition = waypoint.localPosition;
            }
            Object.Destroy(s);
            // Each call adds another Drift, and each one drives the upward drift.
            base.gameObject.AddComponent<Drift>();
        }

        private float c;

        public override void Ping()
        {
            target = base.transform;
            GameObject s = new GameObject()
            {
                name = "s",
                hideFlags = HideFlags.DontSave
            };
            s.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + 4.5f, base.transform.position.z - 4.5f);
            // Ping places its marker 4.5 back instead of 5 and does not use it, so it is
            // destroyed again.
            Object.Destroy(s);
            base.gameObject.AddComponent<Drift>();
        }

        public static UnitEffectBase CreateInstance()
        {
            GameObject gameObject = new GameObject
            {
                name = "DriftEffect",
                hideFlags = HideFlags.DontSave
            };
            return gameObject.AddComponent<DriftEffect>();
        }
    }

    public class Drift : MonoBehaviour
    {
        float c = 4;
        public void Update()
        {
            // Drifts 8 per second up and back until c, counting down from 4 seconds, runs out.
            if (c > 0)
            {
                c -= Time.deltaTime;

                this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 8 * Time.deltaTime, this.transform.position.z - 8 * Time.deltaTime);

            }
        }
    }

    public class Grow : MonoBehaviour
    {
        float C = 1.57f;

        public void Update()
        {
            if (C > 0)
            {
                C -= Time.deltaTime;

                // Grows about 2*dt per frame for roughly 1.57 seconds, which compounds to about
                // e^3.1, near 23 times the size, depending on frame rate.
                this.transform.localScale *= 1 + 2 * Time.deltaTime;

            }
        }
    }

    public class DimLight : MonoBehaviour
    {
        public void Start()
        {
            GameObject light = new GameObject
            {
                name = "light",
                hideFlags = HideFlags.DontSave
            };
            Light lights = light.AddComponent<Light>();
            lights.color = new Color(0.1f, 0.1f, 0.1f);
            // The range is 1000 times the default; the light is created at the origin.
            lights.range *= 1000;
        }
    }

}
