// Stand-in for the Unity engine (UnityEngine): materials, renderers, particles, lights, bodies,
// GUI and the other engine types that the plug-in's code names. Nothing is drawn or simulated;
// they hold the values that the code reads and writes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class ScriptableObject : Object { }
    public class Sprite : Object { }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        public int renderQueue;
        public Dictionary<string, object> properties = new Dictionary<string, object>();
        public List<string> keywords = new List<string>();

        Material() { }
        public Material(Shader shader) => this.shader = shader;
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            renderQueue = source.renderQueue;
            properties = new Dictionary<string, object>(source.properties);
            keywords = new List<string>(source.keywords);
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Color GetColor(string property) => properties.TryGetValue(property, out object value) ? (Color)value : Color.white;
        public void SetColor(string property, Color value) => properties[property] = value;
        public void SetFloat(string property, float value) => properties[property] = value;
        public void SetInt(string property, int value) => properties[property] = value;
        public void EnableKeyword(string keyword) => keywords.Add(keyword);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        [NonSerialized] bool instanced;

        /// <summary>This renderer's own copies of its materials, made on first use.</summary>
        public Material[] materials
        {
            get
            {
                if (!instanced)
                {
                    sharedMaterials = sharedMaterials.Select(m => m == null ? null : new Material(m)).ToArray();
                    instanced = true;
                }
                return (Material[])sharedMaterials.Clone();
            }
        }

        public Material material
        {
            get => materials.FirstOrDefault();
            set
            {
                if (materials.Length == 0) sharedMaterials = new Material[1];
                sharedMaterials[0] = value;
            }
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }
    public class ParticleSystemRenderer : Renderer
    {
        public Material trailMaterial;
    }

    public class ParticleSystem : Component
    {
        public float gravityModifier;
        public float startLifetime = 5;
        public float startSize = 1;
        public float startSpeed = 5;
        public float emissionRate = 10;
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float range = 10;
    }

    public class Camera : Behaviour { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public float mass = 1;
        [NonSerialized] bool sleeping;

        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        public void Sleep() => sleeping = true;
        public bool IsSleeping() => sleeping;
    }

    public class Collision
    {
        public Transform transform;
    }

    /// <summary>Only named by the plug-in's files (an alias); nothing of it is called.</summary>
    public static class Physics { }

    public static class Resources
    {
        /// <summary>Every loaded object of the type, assets included, oldest first.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.loaded.OfType<T>().Where(o => o).ToArray();
    }

    public static class Screen
    {
        public static int width => 1920;
    }

    public class GUIStyleState
    {
        public Color textColor;
    }
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
    }
    public class GUIContent
    {
        public string text;
        public GUIContent(string text) => this.text = text;
    }
    public static class GUI
    {
        public static void Label(Rect position, GUIContent content, GUIStyle style) { }
    }
}
