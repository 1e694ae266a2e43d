/*
 * Cast spawns the cloud prefab at the position of the first trap of the caster's mushroom trap
 * handler and returns true. The trap is looked up on the first cast and then cached.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Ability", menuName = "Abiilties/Death Cloud")]
public class DeathCloudAbility : Ability, IUniqueModifier
{
    public float duration;
    public float increasedDamage;
    public GameObject cloudPf;

    MushroomTrap myTrap;

    public override bool Cast(List<Enemy> enemiesInRange, Vector3 origin, AbilityCaster parentCaster)
    {
        // Unity's overloaded null check also treats a destroyed trap as null, so a destroyed
        // cached trap causes a fresh lookup.
        if (myTrap == null)
        {
            SetReferences(parentCaster);
        }

        GameObject newCloud = Instantiate(cloudPf);
        Transform t = newCloud.GetComponent<DeathCloud>().transform;
        t.position = myTrap.transform.position;

        return true;
    }

    private void SetReferences(AbilityCaster parentCaster)
    {
        myTrap = parentCaster.GetComponent<MushroomUpgradeHandler>().trapHandler.traps[0];//TEMPORARLY HARD CODED!!!!!
        if (myTrap == null)
        {
            Debug.LogError("Error: No traphandler ref is null");
        }
    }


}
