/*
 * Counts hits from a cyclone tower's basic spins and turns them into bonuses during its empowered
 * spin: an extra empowered multiplier, matching shockwave damage, and a range step chosen by hit
 * thresholds. The bonuses are applied on onEmpoweredStart and undone on onEmpoweredEnd, which also
 * resets the count. References and event subscriptions are set up on the first hit.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Cyclone/Basic Spins Strengthen Empowered Spin")]
public class BasicStrengthensEmpowered : OnHitModifier, IUniqueModifier
{
    [Header("Mods")]
    public DamageModifier damageModifier;
    public RangeModifier rangeModifier;
    public bool shockwaveReturns = true;
    [Header("Settings")]
    public float percentDamagePerHit;
    public int[] spinRangeThresholds;

    CycloneSpinHandler spinHandler;
    DamageGroup damageGroup;
    RangeGroup rangeGroup;
    ShootShockwave shockwaveEffectHandler;

    int hitCount;
    float bonusEmpoweredDamage;

    public override void HandleHit(Enemy enemy)
    {
        if (spinHandler == null)
            InitializeReferences();

        hitCount++;
    }

    /// <summary>
    /// The range step is the index of the first threshold at least equal to hitCount, or the array
    /// length if hitCount exceeds them all. Example: thresholds {5, 10, 20} with 7 hits give step 1
    /// and a bonus of 7 × percentDamagePerHit, while 25 hits give step 3.
    /// </summary>
    void ApplyEmpoweredBonuses()
    {
        bonusEmpoweredDamage = percentDamagePerHit * hitCount;
        spinHandler.empoweredMultiplier += bonusEmpoweredDamage;
        shockwaveEffectHandler.bonusEmpoweredDamage = bonusEmpoweredDamage;

        int farthestIndex = 0;

        for (; farthestIndex < spinRangeThresholds.Length; farthestIndex++)
        {
            if(hitCount <= spinRangeThresholds[farthestIndex])
            {
                break;
            }
        }

        rangeModifier.range = farthestIndex;
        rangeGroup.AddModifier(rangeModifier);
    }

    /// <summary>
    /// Subtracts exactly what was added at the start, so the multiplier returns to its earlier
    /// value.
    /// </summary>
    void RemoveEmpoweredBonuses()
    {
        spinHandler.empoweredMultiplier -= bonusEmpoweredDamage;
        bonusEmpoweredDamage = 0;
        hitCount = 0;
        rangeGroup.RemoveModifier(rangeModifier);
    }

    void InitializeReferences()
    {
        spinHandler = onHitGroup.GetComponent<CycloneSpinHandler>();
        spinHandler.onEmpoweredStart += ApplyEmpoweredBonuses;
        spinHandler.onEmpoweredEnd += RemoveEmpoweredBonuses;

        // Copies are made so that setting the range value on this tower does not change the shared
        // asset. The damage modifier is added once here and stays for the tower's life.
        damageModifier = Instantiate(damageModifier);
        rangeModifier = Instantiate(rangeModifier);

        damageGroup = onHitGroup.GetComponent<DamageGroup>();
        damageGroup.AddModifier(damageModifier);

        rangeGroup = onHitGroup.GetComponent<RangeGroup>();

        EmpoweredEffectHandler effectHandler = onHitGroup.GetComponent<EmpoweredEffectHandler>();

        shockwaveEffectHandler = effectHandler.GetEffect<ShootShockwave>();
        shockwaveEffectHandler.shockwaveReturns = shockwaveReturns;
    }

    private void OnDestroy()
    {
        if (spinHandler == null)
            return;

        spinHandler.onEmpoweredStart -= ApplyEmpoweredBonuses;
        spinHandler.onEmpoweredEnd -= RemoveEmpoweredBonuses;
    }
}
