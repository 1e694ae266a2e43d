/*
 * Holds a tower's curse settings and applies them to an enemy: a slow, a list of debuffs timed to
 * the curse duration, and a set of extra effects. It then raises onEnemyCursed for listeners such
 * as CurseTracker. Upgrades add debuffs and effects and raise curseEffectiveness, which rescales
 * the scaled debuffs and the slow strength.
 */
using System.Collections.Generic;
using UnityEngine;

public class CurseApplier : MonoBehaviour
{
    public float baseCurseDuration;
    public CurseEffectivenessHandler effHandler;
    public TowerDamageTracker damageTracker;

    [Header("Curse Effects")]
    public float baseSlowStrength;
    public bool slowAppliesToElites;
    public List<Debuff> debuffs;
    public List<CurseEffects> effects;

    public float CurseDuration
    {
        get
        {
            return baseCurseDuration;
        }
    }

    public float SlowStrength
    {
        get
        {
            // Only half of the effectiveness above 1 is applied. Effectiveness 2 gives a factor of
            // 1.5, so a base of 0.3 becomes 0.45; effectiveness 1 leaves the base unchanged.
            return baseSlowStrength * ((curseEffectiveness - 1) / 2 + 1);
        }
    }

    public event CurseEvent onEnemyCursed;
    public delegate void CurseEvent(Enemy e);

    public float curseEffectiveness = 1f;

    public void CurseEnemy(Enemy e)
    {
        e.movement.crowdControl.ApplySlow(CurseDuration, SlowStrength, slowAppliesToElites);

        for (int i = 0; i < debuffs.Count; i++)
        {
            // The same debuff instances are used for every enemy, so their duration is refreshed
            // to the current curse duration before each application.
            debuffs[i].duration = CurseDuration;
            e.buffHandler.ApplyBuff(debuffs[i]);
        }

        for (int i = 0; i < effects.Count; i++)
        {
            ApplyEffect(e, effects[i]);
        }

        onEnemyCursed?.Invoke(e);
    }

    public void AddDebuff(Debuff debuff, bool instantiateNew = true)
    {
        // Only one DamageStorageDebuff is kept: the first existing one is dropped before the new
        // one is added.
        if (debuff is DamageStorageDebuff)
        {
            for (int i = 0; i < debuffs.Count; i++)
            {
                if (debuffs[i] is DamageStorageDebuff)
                {
                    debuffs.RemoveAt(i);
                    break;
                }
            }
        }

        // Copying keeps the scaling and initialization below from changing the source asset.
        if (instantiateNew)
            debuff = Instantiate(debuff);
        // A new debuff is scaled to the effectiveness already reached, so it also gets the bonuses
        // from earlier upgrades.
        if (debuff is IScaledDebuff scaledDebuff)
            scaledDebuff.ScaleDebuff(curseEffectiveness);
        if (debuff is IInitializedMod initMod)
            initMod.InitializeMod(GetComponent<UpgradeHandler>());

        debuffs.Add(debuff);
    }

    public void AddEffect(CurseEffects effectType)
    {
        effects.Add(effectType);
    }

    public void AddCurseEffectiveness(float f)
    {
        curseEffectiveness += f;

        // Each scaled debuff receives the new total, not the increment, because it rescales from
        // its stored defaults.
        for (int i = 0; i < debuffs.Count; i++)
        {
            if (debuffs[i] is IScaledDebuff scale)
            {
                scale.ScaleDebuff(curseEffectiveness);
            }
        }
    }

    private void ApplyEffect(Enemy e, CurseEffects effect)
    {
        // Each effect creates a new effect object per enemy that lasts CurseDuration; enum values
        // without a case add nothing.
        switch (effect)
        {
            case CurseEffects.AnyCanTarget:
                var a = new AnyCanTargetEffect(e, CurseDuration);
                e.effectTracker.AddEffect(a);
                break;
            case CurseEffects.NegArmorDamageIncEffect:
                var b = new NegArmorDamageIncEffect(e, CurseDuration);
                e.effectTracker.AddEffect(b);
                break;
            case CurseEffects.NegRegenDotEffect:
                var c = new NegRegenDotEffect(e, CurseDuration, damageTracker);
                e.effectTracker.AddEffect(c);
                break;
        }
    }
}
