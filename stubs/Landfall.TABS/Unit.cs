// Stand-in for the game (Landfall.TABS): a unit and its data, handlers and rigs. Plain: units
// don't move or fight by themselves; the host deals hits (Weapon.Hit) as the game would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Landfall.TABS
{
    public enum Team { Red, Blue }

    public class Unit : MonoBehaviour
    {
        public UnitBlueprint unitBlueprint;
        public DataHandler data;
        public HoldingHandler holdingHandler;
        public bool dead;
        public Team Team => data.team;
        public WeaponHandler WeaponHandler => data.weaponHandler;
    }

    public class DataHandler : MonoBehaviour
    {
        public float health;
        public float maxHealth;
        public bool Dead;
        public bool hasBeenRevived;
        public Team team;
        public HealthHandler healthHandler;
        public WeaponHandler weaponHandler;
        public RigidbodyHolder allRigs;
        public Rigidbody mainRig;
        public Rigidbody hip;
        public Rigidbody torso;
        public Rigidbody head;
    }

    public class HealthHandler : MonoBehaviour
    {
        public bool willBeRewived;
        [NonSerialized] readonly List<Action> dieActions = new List<Action>();

        public void AddDieAction(Action action) => dieActions.Add(action);

        /// <summary>Marks the unit dead and runs the die actions; a unit already dead is left alone.</summary>
        public void Die(bool silent)
        {
            Unit unit = transform.root.GetComponent<Unit>();
            if (unit.data.Dead) return;
            unit.data.Dead = unit.dead = true;
            foreach (Action action in dieActions.ToArray()) action();
        }

        /// <summary>The game's damage: lowers health, and a unit at zero dies.</summary>
        public void TakeDamage(float damage)
        {
            DataHandler data = transform.root.GetComponent<Unit>().data;
            data.health -= damage;
            if (data.health <= 0) Die(false);
        }
    }

    public class WeaponHandler : MonoBehaviour
    {
        public Weapon rightWeapon;
        public Weapon leftWeapon;
    }

    public class HoldingHandler : MonoBehaviour
    {
        public enum HandActivity { Idle, HoldingRightObject, HoldingLeftObject }
        public HandActivity rightHandActivity;
        public HandActivity leftHandActivity;
    }

    public class RigidbodyHolder : MonoBehaviour
    {
        public Rigidbody[] AllRigs = new Rigidbody[0];
    }

    public class StandingHandler : MonoBehaviour { }
    public class MovementHandler : MonoBehaviour { }
    public class StepHandler : MonoBehaviour { }
    public class AnimationHandler : MonoBehaviour { }
    public class RotationHandler : MonoBehaviour { }
    public class DragHandler : MonoBehaviour { }

    public class UnitSounds : MonoBehaviour
    {
        public void PlayDeathSound(int index, Vector3 position) { }
        public void PlayVocalSound(int index, int priority, Vector3 position) { }
    }

    public class TeamHolder : MonoBehaviour
    {
        public Team team;

        /// <summary>Gives the target the team of the unit that spawned it.</summary>
        public static TeamHolder AddTeamHolder(GameObject target, GameObject spawner)
        {
            TeamHolder holder = target.AddComponent<TeamHolder>();
            holder.team = spawner.GetComponent<Unit>().Team;
            return holder;
        }
    }
}
