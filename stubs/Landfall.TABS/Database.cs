// Stand-in for the game (Landfall.TABS): its unit database, blueprints, factions and secret
// unlock conditions. Plain: it holds what the plug-in registers and reads. The game's content
// (content.txt, in the engine stand-in's bundle format) is loaded when the database is first asked for.
using System;
using System.Collections.Generic;
using System.Linq;
using Landfall.TABS.AI.Components.Modifiers;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Landfall.TABS
{
    public class LandfallUnitDatabase
    {
        static LandfallUnitDatabase database;
        List<GameObject> UnitBases = new List<GameObject>();
        List<GameObject> Weapons = new List<GameObject>();
        List<GameObject> Projectiles = new List<GameObject>();
        List<GameObject> CombatMoves = new List<GameObject>();
        List<GameObject> CharacterProps = new List<GameObject>();
        List<UnitBlueprint> Units = new List<UnitBlueprint>();
        List<Faction> Factions = new List<Faction>();

        public static LandfallUnitDatabase GetDatabase()
        {
            if (database != null) return database;
            database = new LandfallUnitDatabase();
            using (var stream = typeof(LandfallUnitDatabase).Assembly.GetManifestResourceStream("Landfall.TABS.content"))
            using (var memory = new System.IO.MemoryStream())
            {
                stream.CopyTo(memory);
                foreach (GameObject asset in AssetBundle.LoadFromMemory(memory.ToArray()).LoadAllAssets<GameObject>())
                {
                    if (asset.GetComponent<Unit>()) database.UnitBases.Add(asset);
                    if (asset.GetComponent<WeaponItem>()) database.Weapons.Add(asset);
                    if (asset.GetComponent<ProjectileEntity>()) database.Projectiles.Add(asset);
                    if (asset.GetComponent<UnitEditor.SpecialAbility>()) database.CombatMoves.Add(asset);
                    if (asset.GetComponent<PropItem>()) database.CharacterProps.Add(asset);
                }
            }
            return database;
        }

        public List<UnitBlueprint> UnitList => Units;
        public List<GameObject> UnitBaseList => UnitBases;
        public List<GameObject> WeaponList => Weapons;
        public void AddUnitWithID(UnitBlueprint unit) => Units.Add(unit);
        public void AddFactionWithID(Faction faction) => Factions.Add(faction);
    }

    [Serializable]
    public class DatabaseID
    {
        static int last;
        public int id;
        public static DatabaseID NewID() => new DatabaseID { id = ++last };
    }

    [Serializable]
    public class DatabaseEntity
    {
        public string Name;
        public Sprite SpriteIcon;
        public DatabaseID GUID;
    }

    [Serializable]
    public class PropItemData
    {
        public Vector3 m_positionOffset;
        public Vector3 m_scale = Vector3.one;
        public int[] m_colors;
        public bool[] m_isTeamColor;
    }

    public class Faction : ScriptableObject
    {
        public UnitBlueprint[] Units = new UnitBlueprint[0];
    }

    public class UnitBlueprint : ScriptableObject
    {
        public DatabaseEntity Entity = new DatabaseEntity();
        public GameObject UnitBase;
        public GameObject RightWeapon;
        public GameObject LeftWeapon;
        public PropItemData RightWeaponData;
        public bool holdinigWithTwoHands;
        public GameObject[] m_props = new GameObject[0];
        public PropItemData[] m_propData = new PropItemData[0];
        public GameObject[] objectsToSpawnAsChildren = new GameObject[0];
        public List<IMovementComponent> MovementComponents = new List<IMovementComponent>();
        public float health = 100;
        public float sizeMultiplier = 1;
        public float minSizeRandom = 1;
        public float maxSizeRandom = 1;
        public float massMultiplier = 1;
        public float damageMultiplier = 1;
        string vocalRef;

        /// <summary>A copy of the base at that place, on that team and scaled, with this blueprint's
        /// health, weapons, props and moves; the unit's object comes first.</summary>
        public GameObject[] Spawn(Vector3 position, Quaternion rotation, Team team, float size)
        {
            GameObject unitObject = Object.Instantiate(UnitBase, position, rotation);
            unitObject.transform.localScale = unitObject.transform.localScale * (size * sizeMultiplier);
            Unit unit = unitObject.GetComponent<Unit>();
            unit.unitBlueprint = this;
            unit.data.team = team;
            unit.data.health = unit.data.maxHealth = health;
            unit.data.weaponHandler.rightWeapon = Hold(RightWeapon, unit, HoldingHandler.HandActivity.HoldingRightObject, out unit.holdingHandler.rightHandActivity);
            unit.data.weaponHandler.leftWeapon = Hold(LeftWeapon, unit, HoldingHandler.HandActivity.HoldingLeftObject, out unit.holdingHandler.leftHandActivity);
            foreach (GameObject child in m_props.Concat(objectsToSpawnAsChildren))
                Object.Instantiate(child, unitObject.transform);
            return new[] { unitObject };
        }

        static Weapon Hold(GameObject weapon, Unit unit, HoldingHandler.HandActivity holding, out HoldingHandler.HandActivity activity)
        {
            activity = weapon == null ? HoldingHandler.HandActivity.Idle : holding;
            return weapon == null ? null : Object.Instantiate(weapon, unit.transform).GetComponent<Weapon>();
        }
    }

    [Serializable]
    public class SecretUnlockCondition
    {
        public string m_unlock;
        public string[] m_conditionUnlocks = new string[0];
    }

    public class SecretUnlockConditions : ScriptableObject
    {
        public SecretUnlockCondition[] m_unlockConditions = new SecretUnlockCondition[0];

        /// <summary>Unlocks each condition whose required secrets are all in the list.</summary>
        public void CheckUnlockCondition(List<string> unlockedSecrets)
        {
            foreach (SecretUnlockCondition condition in m_unlockConditions)
                if (condition.m_conditionUnlocks.All(unlockedSecrets.Contains))
                    ServiceLocator.GetService<ISaveLoaderService>().UnlockSecret(condition.m_unlock);
        }
    }
}

namespace Landfall.TABS.AI.Components.Modifiers
{
    public interface IMovementComponent { }
    public class KeepRangedDistance : IMovementComponent { }
}

namespace Landfall.TABS.GameMode { internal class GameModeNamespace { } }
namespace Landfall.TABS.GameMode.Interactables { internal class InteractablesNamespace { } }
namespace Landfall.TABS.AI.Air { internal class AirNamespace { } }
namespace Landfall.TABS.Workshop { internal class WorkshopNamespace { } }
