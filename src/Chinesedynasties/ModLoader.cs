/*
 * Registers the contents of an embedded asset bundle with the game's unit database and wires up
 * its secrets. LoaderBootstrapper.UnitGlad starts a coroutine that waits for a ServiceLocator and
 * then constructs ModLoader. The constructor does all the work in a fixed order. First it adds
 * factions and their units. Next it files prefabs into the database's private lists by component.
 * Then it rebinds every bundle blueprint by name to the registered prefabs. Last it creates two
 * hidden helper objects and merges the bundle's secret conditions into the game's. MainBundle is a
 * static field set when the class is first used, and the other classes load their assets from it.
 */
using Chinesedynasties.UnitLoadouts;
using Landfall.TABS;
using Landfall.TABS.UnitEditor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
namespace Chinesedynasties
{
    public class ModLoader
    {
        public ModLoader()
        {
            LandfallUnitDatabase database = LandfallUnitDatabase.GetDatabase();
            // A faction's units are added only if the database does not already hold them, so a
            // unit listed by two factions is registered once.
            foreach (Faction faction in MainBundle.LoadAllAssets<Faction>())
            {
                database.AddFactionWithID(faction);
                foreach (UnitBlueprint unit in faction.Units)
                {
                    if (!database.UnitList.Contains(unit))
                    {
                        database.AddUnitWithID(unit);
                    }
                }
            }
            foreach (GameObject gameObject in MainBundle.LoadAllAssets<GameObject>())
            {
                if (gameObject != null)
                {
                    // Weapon effects are applied to every non-null prefab before it is sorted,
                    // whatever kind it is.
                    UnitLoadoutSetup.ApplyWeaponEffects(gameObject, database);
                    // The else-if chain files each prefab under the first matching component only,
                    // so one with both Unit and WeaponItem goes to UnitBases alone. These lists
                    // are private fields, so they are read and written through reflection.
                    if (gameObject.GetComponent<Unit>())
                    {
                        List<GameObject> list = (List<GameObject>)typeof(LandfallUnitDatabase).GetField("UnitBases", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(database);
                        list.Add(gameObject);
                        typeof(LandfallUnitDatabase).GetField("UnitBases", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(database, list);
                    }
                    else if (gameObject.GetComponent<WeaponItem>())
                    {
                        List<GameObject> list = (List<GameObject>)typeof(LandfallUnitDatabase).GetField("Weapons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(database);
                        list.Add(gameObject);
                        typeof(LandfallUnitDatabase).GetField("Weapons", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(database, list);
                    }
                    else if (gameObject.GetComponent<ProjectileEntity>())
                    {
                        List<GameObject> list = (List<GameObject>)typeof(LandfallUnitDatabase).GetField("Projectiles", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(database);
                        list.Add(gameObject);
                        typeof(LandfallUnitDatabase).GetField("Projectiles", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(database, list);
                    }
                    else if (gameObject.GetComponent<SpecialAbility>())
                    {
                        List<GameObject> list = (List<GameObject>)typeof(LandfallUnitDatabase).GetField("CombatMoves", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(database);
                        list.Add(gameObject);
                        typeof(LandfallUnitDatabase).GetField("CombatMoves", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(database, list);
                    }
                    else if (gameObject.GetComponent<PropItem>())
                    {
                        List<GameObject> list = (List<GameObject>)typeof(LandfallUnitDatabase).GetField("CharacterProps", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(database);
                        list.Add(gameObject);
                        typeof(LandfallUnitDatabase).GetField("CharacterProps", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(database, list);
                    }
                }
            }
            // This runs after the prefab lists are filled, so the name lookups below find the
            // bundle's own objects.
            foreach (UnitBlueprint unit in MainBundle.LoadAllAssets<UnitBlueprint>())
            {
                if (!database.UnitList.Contains(unit))
                {
                    database.AddUnitWithID(unit);
                }
                // Each reference is replaced by the database entry with the same name, and if
                // several entries share that name the last one in the list wins. The null fallback
                // sits inside the loop, so it only runs when UnitBaseList has entries. It takes
                // element 0 of the UnitBases field.
                foreach (GameObject gameObject in database.UnitBaseList)
                {
                    if (unit.UnitBase != null && gameObject.name == unit.UnitBase.name)
                    {
                        unit.UnitBase = gameObject;
                    }
                    if (unit.UnitBase == null)
                    {
                        unit.UnitBase = Utilities.DatabaseHelper.组<GameObject>("UnitBases")[0];
                    }
                }
                foreach (GameObject gameObject2 in database.WeaponList)
                {
                    if (unit.RightWeapon != null && gameObject2.name == unit.RightWeapon.name)
                    {
                        unit.RightWeapon = gameObject2;
                    }
                    if (unit.LeftWeapon != null && gameObject2.name == unit.LeftWeapon.name)
                    {
                        unit.LeftWeapon = gameObject2;
                    }
                }
                UnitLoadoutSetup.ApplyUnitLoadout(unit, database);
            }
            // Two hidden, unsaved holders host the scene injector and the per-frame secret
            // checker, whose components start running from here on.
            GameObject gameObject3 = new GameObject
            {
                name = "SSSSSX",
                hideFlags = HideFlags.HideAndDontSave
            };
            gameObject3.AddComponent<ChinesedynastiesDD.SecretSceneInjector>();
            GameObject gameObject5 = new GameObject
            {
                name = "SHX",
                hideFlags = HideFlags.HideAndDontSave
            };
            gameObject5.AddComponent<ChinesedynastiesDD.SecretConditionChecker>();
            // Each condition from the bundle's HX asset is appended to the first
            // SecretUnlockConditions object Unity finds. The array is copied to a list, extended
            // by one and written back, so an asset with two conditions grows it by two over two
            // passes.
            foreach (SecretUnlockCondition item in MainBundle.LoadAsset<SecretUnlockConditions>("HX").m_unlockConditions)
            {
                List<SecretUnlockCondition> list = new List<SecretUnlockCondition>();
                list.AddRange(Resources.FindObjectsOfTypeAll<SecretUnlockConditions>()[0].m_unlockConditions);
                list.Add(item);
                Resources.FindObjectsOfTypeAll<SecretUnlockConditions>()[0].m_unlockConditions = list.ToArray();
            }
        }
        /// <summary>
        /// Loaded from the embedded byte resource when the class is first touched, then held in
        /// this static field.
        /// </summary>
        public static AssetBundle MainBundle = AssetBundle.LoadFromMemory(Chinesedynasties.Properties.Resources.GodBytes);
    }
    public class LoaderBootstrapper : MonoBehaviour
    {
        /// <summary>
        /// Only one bootstrapper is created, because later calls see the existing instance and do
        /// nothing.
        /// </summary>
        private static LoaderBootstrapper instance;
        public static void UnitGlad()
        {
            if (!instance)
            {
                GameObject gameObject = new GameObject
                {
                    hideFlags = HideFlags.HideAndDontSave
                };
                instance = gameObject.AddComponent<LoaderBootstrapper>();
                instance.StartCoroutine(StartUnitgradLate());
            }
        }
        /// <summary>
        /// WaitUntil re-checks every frame until a ServiceLocator exists in the scene, and only
        /// then are the database entries built.
        /// </summary>
        private static System.Collections.IEnumerator StartUnitgradLate()
        {
            yield return new WaitUntil(() => FindObjectOfType<ServiceLocator>() != null);
            new ModLoader();
            yield break;
        }
    }
}
