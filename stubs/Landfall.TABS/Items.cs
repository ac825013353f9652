// Stand-in for the game (Landfall.TABS): weapons, props, moves, explosions and effects, with the
// values the plug-in reads and writes. Plain: an explosion or effect does nothing by itself.
using UnityEngine;

namespace Landfall.TABS
{
    public class WeaponItem : MonoBehaviour { }
    public class PropItem : MonoBehaviour { }
    public class ProjectileEntity : MonoBehaviour { }

    public class Weapon : MonoBehaviour
    {
        /// <summary>The game's part of a hit: the damage, then each CollisionWeaponEffect of this weapon.</summary>
        public void Hit(Transform target, float damage)
        {
            target.root.GetComponent<Unit>().data.healthHandler.TakeDamage(damage);
            foreach (CollisionWeaponEffect effect in GetComponents<CollisionWeaponEffect>())
                effect.DoEffect(target, new Collision { transform = target });
        }
    }

    public class MeleeWeapon : Weapon
    {
        public float internalCooldown;
        public float internalCounter;
    }

    public class RangeWeapon : Weapon
    {
        public GameObject ObjectToSpawn;
    }

    public abstract class CollisionWeaponEffect : MonoBehaviour
    {
        public abstract void DoEffect(Transform hitTransform, Collision collision);
    }

    public class MeleeWeaponSpawn : CollisionWeaponEffect
    {
        public GameObject objectToSpawn;
        public override void DoEffect(Transform hitTransform, Collision collision) => Instantiate(objectToSpawn, hitTransform.position, Quaternion.identity);
    }

    public class MeleeWeaponDissarm : CollisionWeaponEffect
    {
        public override void DoEffect(Transform hitTransform, Collision collision) { }
    }

    [System.Serializable]
    public class ObjectToSpawn
    {
        public GameObject objectToSpawn;
    }

    public class ProjectileHitSpawn : MonoBehaviour
    {
        public ObjectToSpawn objectToSpawn;
    }

    public class Explosion : MonoBehaviour
    {
        public float radius = 1;
        public float force = 1;
        public float damage = 1;
    }

    public class SpawnObject : MonoBehaviour
    {
        public GameObject objectToSpawn;
        public bool followMe;
        public int numberToSpawn = 1;
        public float spread;

        /// <summary>The game's part when the move goes off: the objects spawned where it stands.</summary>
        public GameObject[] Spawn()
        {
            var spawned = new GameObject[numberToSpawn];
            for (int i = 0; i < numberToSpawn; i++)
                spawned[i] = Instantiate(objectToSpawn, transform.position, transform.rotation);
            return spawned;
        }
    }

    public class UnitDontFallForSeconds : MonoBehaviour
    {
        public float seconds;
    }

    public class UnitDontTakeDamageForSeconds : MonoBehaviour
    {
        public float seconds;
    }

    public class UnitDontWalkFor : MonoBehaviour
    {
        public float time = 1;
    }

    public class UnitEffectBase : MonoBehaviour
    {
        /// <summary>The kind of effect: a unit holds at most one effect of each kind.</summary>
        public int effectID;
        public virtual void DoEffect() { }
        public virtual void Ping() { }

        /// <summary>The target's effect of the same kind, or null when it has none.</summary>
        public static UnitEffectBase AddEffectToTarget(GameObject target, UnitEffectBase effectPrefab)
        {
            foreach (UnitEffectBase effect in target.GetComponentsInChildren<UnitEffectBase>())
                if (effect.effectID == effectPrefab.effectID) return effect;
            return null;
        }
    }

    public class AddObjectEffect : MonoBehaviour
    {
        public UnitEffectBase EffectPrefab;
    }

    public class MapSettings : MonoBehaviour
    {
        public float m_mapRadius = 100;
        public float mapRadiusYMultiplier = 0.5f;
    }
}

namespace Landfall.TABS.UnitEditor
{
    public class SpecialAbility : MonoBehaviour { }
}
