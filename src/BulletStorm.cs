/*
 * Gives a ramping-attack tower a timed burst: extra range and targets, optional attack speed,
 * shots that trigger only on their target, optional armor piercing, and maximum attack speed in
 * place of its cooldown. When the duration ends, RemoveMods reverses each change and starts the
 * cooldown. With listenForKills set, each kill during the burst raises a copied damage modifier,
 * which is reset at the end of a wave. Component references and that copy are cached on this asset
 * at the first cast.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Ability", menuName = "Abiilties/Bullet Storm")]
public class BulletStorm : Ability, IUniqueModifier
{
    public RangeModifier rangeToAdd;
    public TargetCountModifier targetsToAdd;
    public AttackSpeedModifier attackSpeedToAdd;
    public float abilityDuration;
    public bool listenForKills;
    public int damagePerKill;
    public DamageModifier damageMod;
    public bool ignoreArmor;
    private RampingAttackHandler atk;
    private UpgradeHandler upgradeHandler;
    private ProjectileHandler projHandler;
    private OnHitHandler onHitHandler;
    private Coroutine removeCo;

    public override bool Cast(List<Enemy> enemiesInRange, Vector3 origin, AbilityCaster parentCaster)
    {
        if(enemiesInRange.Count == 0)
        {
            return false;
        }
        if(atk == null)
        {
            GetGroups(parentCaster);
        }
        // A null removeCo means no burst is active. Modifiers are added only then, so a recast
        // does not stack them.
        if(removeCo == null)
        {
            upgradeHandler.ApplyModifier(rangeToAdd);
            upgradeHandler.ApplyModifier(targetsToAdd);
            if(attackSpeedToAdd != null)
            {
                upgradeHandler.ApplyModifier(attackSpeedToAdd);
            }
        }
        projHandler.onlyTriggerOnTarget = true;
        // A cooldown left from an earlier burst is stopped so the tower can go straight to max
        // speed.
        if(atk.cooldownCo != null)
        {
            atk.StopCoroutine(atk.cooldownCo);
        }
        if(ignoreArmor)
        {
            onHitHandler.ignoresArmor = true;
        }
        // The kill listener is added only on a fresh burst, so each kill raises damage once.
        if(listenForKills && removeCo == null)
        {
            onHitHandler.onKill += IncrementDamage;
        }
        atk.BeginMaxSpeed();
        // Recasting while active restarts the timer instead of ending early; modifiers are
        // applied only once.
        if(removeCo != null)
        {
            atk.StopCoroutine(removeCo);
        }
        // Coroutines are started on the attack handler, which is also where they must be stopped.
        removeCo = atk.StartCoroutine(RemoveMods());
        return true;
    }
    private IEnumerator RemoveMods()
    {
        yield return new WaitForSeconds(abilityDuration);
        upgradeHandler.RemoveModifier(rangeToAdd);
        upgradeHandler.RemoveModifier(targetsToAdd);
        if (attackSpeedToAdd != null)
        {
            upgradeHandler.RemoveModifier(attackSpeedToAdd);
        }
        projHandler.onlyTriggerOnTarget = false;
        if(atk.maxSpeedCo != null)
        {
            atk.StopCoroutine(atk.maxSpeedCo);
        }
        if (ignoreArmor)
        {
            onHitHandler.ignoresArmor = false;
        }
        if (listenForKills)
        {
            onHitHandler.onKill -= IncrementDamage;
        }
        // Cleared before BeginCooldown so the next cast counts as a fresh burst.
        removeCo = null;
        atk.BeginCooldown();
    }
    private void IncrementDamage(Enemy e)
    {
        // The copy's damage keeps growing across bursts within a wave until ResetDamage runs at
        // the end of the wave.
        damageMod.damage += damagePerKill;
    }
    private void ResetDamage()
    {
        damageMod.damage = 0;
    }

    private void GetGroups(AbilityCaster parentCaster)
    {
        atk = parentCaster.GetComponent<RampingAttackHandler>();
        upgradeHandler = parentCaster.GetComponent<UpgradeHandler>();
        projHandler = parentCaster.GetComponent<ProjectileHandler>();
        onHitHandler = parentCaster.GetComponent<OnHitHandler>();
        if (listenForKills)
        {
            // The copy keeps kill damage from changing the shared asset; the damage group reads
            // the copy.
            damageMod = Instantiate(damageMod);
            parentCaster.GetComponent<DamageGroup>().conditionalMods.Add(damageMod);
            WaveManager.I.onEndWave += ResetDamage;
        }
    }
}
