/*
 * On hit, builds one effect chosen by effectToApply from this asset's tuning fields and hands it
 * to the enemy's effect tracker, allowing it to replace an existing one. The hit is skipped when
 * the conditionals fail, and the elite-only curse variant also skips non-elite enemies.
 * InitializeMod must run before any Bleed or CorruptedBlood hit, since those effects take the
 * damage tracker it caches from the upgrade handler.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/OnHit/Apply an Effect")]
public class ApplyEffect : OnHitModifier, IInitializedMod
{
    public EffectToApply effectToApply;
    public float effectTime;

    /// <summary>
    /// Read only by the ClusterBombBurnDamage case.
    /// </summary>
    public float burnMultiplier;
    /// <summary>
    /// Curse tuning values; each of these, like the soul and meter fields below, is read by a
    /// single case in HandleHit.
    /// </summary>
    public float cursedDmgMulti, cursedTitanDmgMulti;
    public int cursedBonusSouls, cursedBonusSoulsExtra;
    public float cursedMeterMulti;

    public int bleedStacks;
    public BleedTracker bleedTrackerPf;

    public VFX corruptedExplosionVfx;
    /// <summary>
    /// Set by InitializeMod and null until then.
    /// </summary>
    TowerDamageTracker myDamageTracker;

    public bool stunAppliesToElites;

    public bool isPartOfGroup;

    public override void HandleHit(Enemy enemy)
    {
        if (!ConditionalsFullfilled(enemy))
            return;

        Effect effect = null;
        bool canReplaceExisting = true;

        if (isPartOfGroup)
        {
            // Writes the group time into the effectTime field itself, so the value stays on this
            // asset after the hit.
            effectTime = onHitGroup.effectGroupTime;
        }

        switch (effectToApply)
        {
            case EffectToApply.Slow:
                effect = new SlowedEffect(enemy, effectTime);
                break;
            case EffectToApply.Stun:
                effect = new StunEffect(enemy, effectTime, stunAppliesToElites);
                break;
            case EffectToApply.ClusterBombBurnDamage:
                effect = new ClusterIncreaseBurnDamage(enemy, burnMultiplier);
                break;
            case EffectToApply.PauseElementalEffects:
                effect = new PauseElementalEffects(enemy, effectTime);
                break;
            case EffectToApply.BounceOnDeath:
                // BounceOnDeath takes the ProjectileHandler from the same GameObject as the on-hit
                // group.
                ProjectileHandler myProjHandler = onHitGroup.GetComponent<ProjectileHandler>();
                effect = new BounceOnDeath(enemy, effectTime, myProjHandler);
                break;
            case EffectToApply.AnyCanTarget:
                effect = new AnyCanTargetEffect(enemy, effectTime);
                break;
            case EffectToApply.Knockup:
                effect = new Knockup(enemy, effectTime);
                break;
            case EffectToApply.Curse:
                effect = new CursedEffect(enemy, effectTime);
                break;
            case EffectToApply.HalvedRegen:
                effect = new HalvedRegenEffect(enemy, effectTime);
                break;
            case EffectToApply.Bleed:
                effect = new BleedEffect(enemy, bleedStacks, bleedTrackerPf, myDamageTracker);
                break;
            case EffectToApply.CursedIncreasedDamage:
                effect = new CursedIncreasedDmg(enemy, effectTime, cursedDmgMulti);
                break;
            case EffectToApply.CursedTitanIncDmg:
                // Non-elite enemies return here, so no effect is added for them.
                if (!enemy.stats.isElite)
                    return;

                effect = new CursedTitanIncDmg(enemy, effectTime, cursedTitanDmgMulti);
                break;
            case EffectToApply.CursedHalvedArmor:
                effect = new CursedHalvedArmor(enemy, effectTime);
                break;
            case EffectToApply.CursedSoulValue:
                effect = new CursedSoulValue(enemy, effectTime, cursedBonusSouls);
                break;
            case EffectToApply.CursedSoulValueExtra:
                effect = new CursedSoulValueExtra(enemy, effectTime, cursedBonusSoulsExtra);
                break;
            case EffectToApply.CursedMeterBonus:
                effect = new CursedMeterBonus(enemy, effectTime, cursedMeterMulti);
                break;
            case EffectToApply.CorruptedBlood:
                effect = new CorruptedBlood(enemy, corruptedExplosionVfx, myDamageTracker);
                break;
        }

        // canReplaceExisting is never set to false in this method.
        enemy.effectTracker.AddEffect(effect, canReplaceExisting);
    }

    /// <summary>
    /// Caches the upgrade handler's damage tracker for the Bleed and CorruptedBlood effects.
    /// </summary>
    public void InitializeMod(UpgradeHandler parentUpgradeHandler)
    {
        myDamageTracker = parentUpgradeHandler.damageTracker;
    }
}
