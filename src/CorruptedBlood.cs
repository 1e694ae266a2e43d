/*
 * This effect rides on the enemy's existing bleed: while it is hooked, the enemy's death sets off
 * an explosion that gives a quarter of its bleed stacks to each enemy within the radius, using the
 * same bleed tracker and damage tracker, and then plays the explosion VFX. When the bleed ends,
 * the death hook is dropped.
 */
using System.Collections.Generic;
using UnityEngine;

public class CorruptedBlood : Effect
{
    BleedEffect myBleedEffect;

    VFX explosionVfx;
    private float explosionRadius = 8.66f;

    private TowerDamageTracker myDamageTracker;

    private List<Enemy> eList = new();

    public CorruptedBlood(Enemy _targetEnemy, VFX _explosionVfx, TowerDamageTracker damageTracker)
    {
        // The countdown never ends this effect in practice, and its lifetime follows the bleed
        // through the hook set up in HandleEffect.
        timeLeft = 9999999;
        targetEnemy = _targetEnemy;
        explosionVfx = _explosionVfx;
        myDamageTracker = damageTracker;
    }

    public override void EndEffect()
    {
        myBleedEffect.onEndEffect -= EndEffect;
        targetEnemy.health.onDeath -= HandleCorruptedExplosion;
    }

    public override void HandleEffect()
    {
        myBleedEffect = targetEnemy.effectTracker.GetEffect<BleedEffect>();
        
        if (myBleedEffect == null)
        {
            Debug.LogError($"Error: No bleed effect found on {targetEnemy}");
        }

        // This hooks EndEffect itself to the bleed's end, so the death subscription below is
        // dropped when the bleed ends.
        myBleedEffect.onEndEffect += EndEffect;


        targetEnemy.health.onDeath += HandleCorruptedExplosion;
    }

    void HandleCorruptedExplosion()
    {
        // eList is a reused buffer, so it is cleared first to keep earlier explosions out.
        eList.Clear();
        // This takes a quarter of the stacks, rounded with halves going to the even number: 10
        // stacks give 2, and 14 give 4.
        int stackCount = Mathf.RoundToInt(myBleedEffect.bleedStackCount * .25f);
        
        BleedTracker bleedTracker = myBleedEffect.trackerPf;

        AreaOfEffect.GetEnemiesIn(targetEnemy.colliderModel.center.position, explosionRadius, eList, false);

        for (int i = 0; i < eList.Count; i++)
        {
            BleedEffect bleed = new BleedEffect(eList[i], stackCount, bleedTracker, myDamageTracker);

            eList[i].effectTracker.AddEffect(bleed);
        }

        explosionVfx.Play(targetEnemy.transform.position);

    }
}
