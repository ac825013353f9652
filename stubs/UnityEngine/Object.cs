// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, transforms and
// copies, as far as the plug-in's code uses them. It is not the engine: nothing is rendered or
// simulated; it lets the plug-in's code run in plain .NET. Engine-internal fields are
// [NonSerialized], so copies made by Instantiate leave them alone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public class Object
    {
        /// <summary>Every loaded object, assets included, oldest first.</summary>
        internal static readonly List<Object> loaded = new List<Object>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        [NonSerialized] internal bool destroyed;
        [NonSerialized] private string objectName;
        [NonSerialized] public HideFlags hideFlags;

        public Object() { loaded.Add(this); }

        public virtual string name { get => objectName; set => objectName = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => (T)Copy(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Copy(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Copy(original, parent, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Instantiate(original, position, rotation, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T copy = (T)Copy(original, parent, false);
            Transform transform = copy is GameObject g ? g.transform : ((Component)(Object)copy).transform;
            transform.position = position;
            transform.rotation = rotation;
            return copy;
        }

        static Object Copy(Object original, Transform parent, bool worldPositionStays)
        {
            if (original is Component component)
                return ((GameObject)Copy(component.gameObject, parent, worldPositionStays)).GetComponent(component.GetType());
            var map = new Dictionary<Object, Object>();
            if (!(original is GameObject source))
            {
                // A ScriptableObject, material and the like: its serializable members are copied.
                Object made = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, made, map);
                made.name = original.name + "(Clone)";
                return made;
            }
            var pairs = new List<KeyValuePair<Object, Object>>();
            GameObject copy = CloneTree(source, map, pairs);
            foreach (var pair in pairs)
                CopyFields(pair.Key, pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (parent != null)
            {
                if (worldPositionStays)
                {
                    copy.transform.position = source.transform.position;
                    copy.transform.rotation = source.transform.rotation;
                }
                copy.transform.SetParent(parent, worldPositionStays);
            }
            return copy;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Object, Object>> pairs)
        {
            var copy = new GameObject(source.name) { activeSelf = source.activeSelf };
            map[source] = copy;
            foreach (Component component in source.components.ToArray())
            {
                Component made = component is Transform ? copy.transform : copy.AddComponent(component.GetType());
                map[component] = made;
                pairs.Add(new KeyValuePair<Object, Object>(component, made));
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map, pairs).transform.Attach(copy.transform);
            return copy;
        }

        /// <summary>Copies the serializable fields; references into the copied hierarchy are
        /// pointed at their copies, plain serializable members are copied by value.</summary>
        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            // Every field not marked [NonSerialized] is copied, private ones included, unlike
            // Unity's Instantiate, which copies only public fields and those marked
            // [SerializeField] and leaves other private fields at their defaults.
            for (Type type = from.GetType(); type != null && type != typeof(object); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                        field.SetValue(to, CopyValue(field.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object copy) ? copy : o;
                case Array array:
                    var newArray = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++)
                        newArray.SetValue(CopyValue(array.GetValue(i), map), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                        newList.Add(CopyValue(item, map));
                    return newList;
            }
            Type type = value.GetType();
            if (!type.IsClass || !type.IsSerializable || type.Assembly == typeof(object).Assembly)
                return value;
            object made = FormatterServices.GetUninitializedObject(type);
            CopyFields(value, made, map);
            return made;
        }

        public static void Destroy(Object obj)
        {
            if (obj) pendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            // Only OnDestroy is sent here; Unity also sends OnDisable first to the enabled
            // behaviours of an active object being destroyed.
            if (obj is GameObject gameObject)
            {
                if (gameObject.destroyed) return;
                List<GameObject> tree = gameObject.transform.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
                bool live = gameObject.IsLive;
                foreach (GameObject g in tree) g.beingDestroyed = true;
                if (live)
                    foreach (MonoBehaviour behaviour in tree.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray())
                        behaviour.SendMessage("OnDestroy");
                gameObject.transform.Detach();
                foreach (GameObject g in tree)
                {
                    foreach (Component component in g.components) component.destroyed = true;
                    g.destroyed = true;
                }
            }
            else if (obj is Component component)
            {
                if (component.destroyed) return;
                if (component is MonoBehaviour behaviour && component.gameObject.IsLive) behaviour.SendMessage("OnDestroy");
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
            else obj.destroyed = true;
        }

        /// <summary>
        /// Only components are found here, so a T of GameObject gives nothing, unlike Unity, which
        /// also finds active game objects.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>Live components in a loaded scene and active; assets are not included.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            loaded.OfType<T>().Where(o => o is Component c && !c.destroyed && c.gameObject.IsLive).ToArray();
    }

    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal SceneData sceneData = SceneData.active;
        [NonSerialized] internal bool beingDestroyed;
        [NonSerialized] public bool activeSelf = true;
        [NonSerialized] public readonly Transform transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public SceneManagement.Scene scene => new SceneManagement.Scene(transform.root.gameObject.sceneData);
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>In a loaded scene (not an asset), active and not destroyed: it gets messages.</summary>
        internal bool IsLive => !destroyed && transform.root.gameObject.sceneData != null && activeInHierarchy;

        /// <summary>
        /// Only the flag changes here; Unity also sends OnEnable or OnDisable to the behaviours of
        /// the object and of those below it.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        /// <summary>
        /// No Awake or OnEnable is sent here, unlike Unity, which sends them during AddComponent on
        /// an active object; in this stub Start comes on the next frame step.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => transform.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => transform.GetComponentsInChildren<T>(includeInactive);
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(transform, includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T found && found != null) return found;
            return default;
        }

        /// <summary>This object and its children, depth first; inactive ones only when asked.</summary>
        static IEnumerable<GameObject> Tree(Transform top, bool includeInactive)
        {
            if (!includeInactive && !top.gameObject.activeSelf) yield break;
            yield return top.gameObject;
            foreach (Transform child in top.children.ToArray())
                foreach (GameObject g in Tree(child, includeInactive))
                    yield return g;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }
}
