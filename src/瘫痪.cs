/*
 * On a weapon hit, disables the struck unit. It takes the Unit at the hit's root and records its
 * blueprint and weapons in public fields. It then destroys its standing, movement, holding,
 * weapon, step, animation, rotation and drag handlers, deactivates its special ability objects,
 * and puts every rigidbody to sleep.
 */
using Landfall.TABS;
using UnityEngine;

public class 瘫痪 : CollisionWeaponEffect
{
    public GameObject weapon1;
    public GameObject weapon2;
    public Unit unit;
    public UnitBlueprint unitBlueprint;
    public float Duration = 1f;

    public override void DoEffect(Transform hitTransform, Collision collision)
    {
        // If the hit's root carries no Unit, unit is null and the next line throws.
        unit = hitTransform.transform.root.gameObject.GetComponent<Unit>();
        unitBlueprint = unit.unitBlueprint;
        // The null-conditional leaves the field null when that hand holds nothing.
        weapon1 = unit.data.weaponHandler.rightWeapon?.gameObject;
        weapon2 = unit.data.weaponHandler.leftWeapon?.gameObject;

        // GetComponentInChildren returns the first match on the unit or its children, so each
        // check removes at most one component.
        if (unit.GetComponentInChildren<StandingHandler>())
        {
            Destroy(unit.GetComponentInChildren<StandingHandler>());
        }

        if (unit.GetComponentInChildren<MovementHandler>())
        {
            Destroy(unit.GetComponentInChildren<MovementHandler>());
        }

        if (unit.GetComponentInChildren<HoldingHandler>())
        {
            Destroy(unit.GetComponentInChildren<HoldingHandler>());
        }

        if (unit.GetComponentInChildren<WeaponHandler>())
        {
            Destroy(unit.GetComponentInChildren<WeaponHandler>());
        }

        // Destroy takes effect at the end of the frame, so this lookup can return the
        // MovementHandler already queued for destruction above.
        if (unit.GetComponentInChildren<MovementHandler>())
        {
            Destroy(unit.GetComponentInChildren<MovementHandler>());
        }

        if (unit.GetComponentInChildren<StepHandler>())
        {
            Destroy(unit.GetComponentInChildren<StepHandler>());
        }

        if (unit.GetComponentInChildren<AnimationHandler>())
        {
            Destroy(unit.GetComponentInChildren<AnimationHandler>());
        }

        if (unit.GetComponentInChildren<RotationHandler>())
        {
            Destroy(unit.GetComponentInChildren<RotationHandler>());
        }

        if (unit.GetComponentInChildren<DragHandler>())
        {
            Destroy(unit.GetComponentInChildren<DragHandler>());
        }

        if (unit.gameObject.GetComponentInChildren<Landfall.TABS.UnitEditor.SpecialAbility>())
        {
            Landfall.TABS.UnitEditor.SpecialAbility[] abilities = unit.GetComponentsInChildren<Landfall.TABS.UnitEditor.SpecialAbility>();
            foreach (Landfall.TABS.UnitEditor.SpecialAbility ss in abilities)
            {
                // Deactivating each ability's whole GameObject stops the ability without removing
                // it.
                ss.gameObject.SetActive(false);
            }
        }

        // Sleep halts each rigidbody's simulation until a force or collision wakes it.
        foreach (Rigidbody rigs in unit.GetComponentInChildren<RigidbodyHolder>().AllRigs)
        {
            rigs.Sleep();
        }
    }
}
