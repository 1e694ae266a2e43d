/*
 * Projectile modifier that waits delay seconds after each hit, then deals a strike scaled by the
 * projectile's enemyHitCt at hit time, records the result and plays an effect. InitializeMod must
 * run first to supply the on-hit handler and damage tracker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Sniper/Lightning Strike")]
public class SniperLightningStrike : ProjectileModifier, IUniqueModifier, IInitializedMod
{
    public float multiPerHit;

    public float delay;
    WaitForFixedUpdate wait = new WaitForFixedUpdate();

    TowerDamageTracker myDamageTracker;

    public VFX vfx;

    OnHitHandler myOnHitHandler;

    public override void HandleHit(Enemy enemy, Projectile proj)
    {
        // The coroutine runs on the on-hit handler, since a ScriptableObject cannot host one.
        myOnHitHandler.StartCoroutine(LightningStrike(enemy, proj.enemyHitCt));
        
    }

    IEnumerator LightningStrike(Enemy enemy, int hitCt)
    {
        for (float i = 0; i < delay; i += 0.02f)
        {
            yield return wait;
        }

        // For example, multiPerHit 0.5 with hitCt 2 gives 1.5.
        float mult = multiPerHit * (hitCt + 1);

        int damagePrevented = myOnHitHandler.HandleDamage(enemy, mult);
        myDamageTracker.IncrementDamage(damagePrevented);
        vfx.Play(enemy.colliderModel.center, 0);
    }

    public void InitializeMod(UpgradeHandler parentUpgradeHandler)
    {
        myOnHitHandler = parentUpgradeHandler.GetComponent<OnHitHandler>();
        myDamageTracker = parentUpgradeHandler.damageTracker;
    }
}
