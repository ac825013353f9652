// Small working replacement of the mod maker's helper library (SLMALoader, SLMATool, SLMA.UPool,
// SLMA.s), written from the plug-in's calls: tables of the game's objects by name, the game
// database's lists, a pool of hidden copies and reading a field by reflection.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Landfall.TABS;
using UnityEngine;

public static class SLMALoader
{
    static Dictionary<string, Dictionary<string, object>> tables;

    /// <summary>The game's objects by category, then by name; built when first asked for.</summary>
    public static Dictionary<string, Dictionary<string, object>> SDic => tables ?? (tables = new Dictionary<string, Dictionary<string, object>>
    {
        ["bases"] = Table(SLMATool.super组<GameObject>("UnitBases")),
        ["weapons"] = Table(SLMATool.super组<GameObject>("Weapons")),
        ["clothes"] = Table(SLMATool.super组<GameObject>("CharacterProps")),
        ["moves"] = Table(SLMATool.super组<GameObject>("CombatMoves")),
        ["projectiles"] = Table(SLMATool.super组<GameObject>("Projectiles")),
        ["explosions"] = Table(Prefabs<Explosion>()),
        ["effects"] = Table(Prefabs<UnitEffectBase>()),
    });

    /// <summary>The loaded prefabs (assets, in no scene) that carry the component.</summary>
    static IEnumerable<GameObject> Prefabs<T>() where T : Component =>
        Resources.FindObjectsOfTypeAll<T>().Select(c => c.transform.root.gameObject).Where(g => !g.scene.IsValid());

    static Dictionary<string, object> Table(IEnumerable<GameObject> objects)
    {
        var table = new Dictionary<string, object>();
        foreach (GameObject gameObject in objects)
            if (!table.ContainsKey(gameObject.name)) table[gameObject.name] = gameObject;
        return table;
    }
}

public static class SLMATool
{
    /// <summary>The game database's list of that name.</summary>
    public static List<T> super组<T>(string field) =>
        (List<T>)typeof(LandfallUnitDatabase).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(LandfallUnitDatabase.GetDatabase());
}

namespace SLMA
{
    public static class s
    {
        public static object GetField<T>(T obj, string name) =>
            typeof(T).GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(obj);
    }
}

namespace SLMA.UPool
{
    public static class MyPool
    {
        static readonly Dictionary<string, GameObject> pool = new Dictionary<string, GameObject>();
        static GameObject holder;

        /// <summary>Keeps a copy of the prefab under the key, in an inactive holder that outlives
        /// scene changes, and returns it.</summary>
        public static GameObject AddObject(string key, GameObject prefab, bool hide)
        {
            if (!holder)
            {
                holder = new GameObject("Pool") { hideFlags = HideFlags.HideAndDontSave };
                holder.SetActive(false);
            }
            GameObject copy = Object.Instantiate(prefab, holder.transform);
            if (hide) copy.hideFlags = HideFlags.HideAndDontSave;
            return pool[key] = copy;
        }

        public static GameObject GetObject(string key) => pool.TryGetValue(key, out GameObject found) ? found : null;
    }
}
