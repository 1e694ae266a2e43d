/*
 * An ability that, for abilityDuration, raises attack speed and adds damagePerKill to a damage
 * modifier for each enemy that dies in the tower's range, plus once at cast. It attacks
 * immediately on cast. When the duration ends, it resets the damage to zero, removes the speed
 * bonus and stops listening for deaths.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Ability", menuName = "Abiilties/Siphoner")]
public class Siphoner : Ability, IUniqueModifier
{
    public DamageModifier damageMod;
    public AttackSpeedModifier speedMod;

    public int damagePerKill;
    public float abilityDuration;

    DamageGroup damageGroup;
    RangeHandler rangeHandler;
    AttackSpeedGroup speedGroup;
    AttackHandler attackHandler;
    OnHitHandler onHitHandler;
    ProjectileHandler projectileHandler;

    public override bool Cast(List<Enemy> enemiesInRange, Vector3 origin, AbilityCaster parentCaster)
    {
        if (damageGroup == null)
            GetGroups(parentCaster);

        rangeHandler.deathListener.onEnemyDiedInRange += IncrementDamage;
        IncrementDamage();

        speedGroup.AddModifier(speedMod);
        attackHandler.Attack();

        parentCaster.StartCoroutine(DisableAbility());

        return true;
    }

    /// <summary>
    /// The damage modifier is copied and added to the tower's conditional modifiers once, on the
    /// first cast; later casts change only its damage value.
    /// </summary>
    void GetGroups(AbilityCaster parentCaster)
    {
        damageGroup = parentCaster.GetComponent<DamageGroup>();
        rangeHandler = parentCaster.GetComponent<RangeHandler>();
        onHitHandler = parentCaster.GetComponent<OnHitHandler>();
        projectileHandler = parentCaster.GetComponent<ProjectileHandler>();
        speedGroup = parentCaster.GetComponent<AttackSpeedGroup>();
        attackHandler = parentCaster.GetComponent<AttackHandler>();

        damageMod = Instantiate(damageMod);
        damageGroup.conditionalMods.Add(damageMod);
        speedMod = Instantiate(speedMod);
    }

    /// <summary>
    /// The optional parameter lets this method handle death events and also be called directly.
    /// Example: damagePerKill 2 and three kills give 2 + 6 = 8 bonus damage.
    /// </summary>
    void IncrementDamage(Enemy e = null)
    {
        damageMod.damage += damagePerKill;
    }

    IEnumerator DisableAbility()
    {
        yield return new WaitForSeconds(abilityDuration);

        damageMod.damage = 0;
        speedGroup.RemoveModifier(speedMod);
        rangeHandler.deathListener.onEnemyDiedInRange -= IncrementDamage;
    }
}
