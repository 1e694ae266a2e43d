/*
 * An ability for cyclone towers that takes over the attack loop for abilityDuration and spins
 * again and again at the last spin index. Optional range, damage and stun modifiers apply during
 * the sequence. Cast fails, and the ability stays ready, when no enemy in range can be targeted.
 * The sequence runs as a coroutine on the casting tower, because a ScriptableObject cannot host
 * coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Ability", menuName = "Abiilties/Cyclone/Blade Dancer")]
public class BladeDancerAbility : Ability, IUniqueModifier
{
    [Header("Blade Dancer Settings")]
    public float abilityDuration;
    public RangeModifier abilityRangeBonus;
    public DamageMultiplier abilityDamageMulti;
    public ApplyDebuff stunDebuff;

    WaitForFixedUpdate waitTIme = new WaitForFixedUpdate();

    CycloneAttackHandler myAttackHandler;
    CycloneSpinHandler mySpinHandler;
    RangeGroup myRangeGroup;
    DamageGroup myDamageGroup;
    OnHitGroup myOnHitGroup;
    TargetingHandler myTargetingHandler;

    /// <summary>
    /// Component references are fetched from the caster on the first cast and reused afterwards.
    /// </summary>
    public override bool Cast(List<Enemy> enemiesInRange, Vector3 origin, AbilityCaster parentCaster)
    {
        if (myAttackHandler == null)
            InitializeReferences(parentCaster);

        if (!EnemiesCanBeTargeted(enemiesInRange))
            return false;

        parentCaster.StartCoroutine(SpinSequence());
        return true;
    }

    /// <summary>
    /// The stun modifier is removed after the first spin's wait, so only hits from that first spin
    /// carry it. Time counts 0.02 per physics step, so abilityDuration 3 with spinRate 0.5 gives
    /// six spins. After the loop it waits one attack interval, then removes the bonuses and hands
    /// control back to the normal attack loop.
    /// </summary>
    IEnumerator SpinSequence()
    {
        if (abilityRangeBonus != null)
            myRangeGroup.AddModifier(abilityRangeBonus);

        if (abilityDamageMulti != null)
            myDamageGroup.AddModifier(abilityDamageMulti);

        bool hasAppliedStun = false;
        if (stunDebuff != null)
            myOnHitGroup.AddModifier(stunDebuff);

        float elapsedTime = 0f;
        myAttackHandler.StartAttackOverride();

        while (elapsedTime < abilityDuration)
        {
            myAttackHandler.SpinAtIndex(mySpinHandler.spinCount - 1); 

            for (float f = 0; f < myAttackHandler.spinRate; f += 0.02f)
            {
                elapsedTime += 0.02f;

                yield return waitTIme;
            }

            if (stunDebuff != null && !hasAppliedStun)
            {
                myOnHitGroup.RemoveModifier(stunDebuff);
                hasAppliedStun = true;
            }
        }

        yield return new WaitForSeconds(myAttackHandler.attackSpeedGroup.secondsPerAttack);

        if (abilityRangeBonus != null)
            myRangeGroup.RemoveModifier(abilityRangeBonus);

        if (abilityDamageMulti != null)
            myDamageGroup.RemoveModifier(abilityDamageMulti);

        myAttackHandler.EndAttackOverride();
    }

    /// <summary>
    /// A tower that can hit fliers accepts any list. Otherwise it needs at least one non-flier, or
    /// an enemy with anyCanTarget, and an empty list fails.
    /// </summary>
    bool EnemiesCanBeTargeted(List<Enemy> enemiesInRange)
    {
        if (myTargetingHandler.canTargetFliers)
            return true;

        for (int i = 0; i < enemiesInRange.Count; i++)
        {
            if (!enemiesInRange[i].stats.isFlier || enemiesInRange[i].anyCanTarget)
                return true;
        }

        return false;
    }

    void InitializeReferences(AbilityCaster parentCaster)
    {
        myAttackHandler = parentCaster.GetComponent<CycloneAttackHandler>();
        mySpinHandler = parentCaster.GetComponent<CycloneSpinHandler>();
        myRangeGroup = parentCaster.GetComponent<RangeGroup>();
        myDamageGroup = parentCaster.GetComponent<DamageGroup>();
        myOnHitGroup = parentCaster.GetComponent<OnHitGroup>();
        myTargetingHandler = parentCaster.GetComponent<TargetingHandler>();
    }
}
