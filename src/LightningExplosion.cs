/*
 * After a projectile lands, plays an expanding lightning effect at the hit enemy's ground
 * position, or at the projectile's if there is no enemy. After a delay, it damages every enemy in
 * the radius plus fliers directly above. Damage goes through the on-hit handler with the combined
 * damage multiplier, and an optional sound plays. InitializeMod must run first, since the strike
 * coroutine runs on the cached on-hit handler and reads the cached AoE group.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/After Effect/Lightning Explosion")]
public class LightningExplosion : AfterEffectModifier, IUniqueModifier, IReplacementAfterEffect, IInitializedMod
{
    public AfterEffectModifier modToReplace;
    public VFX lightningVfx;
    public VFX hitVfx;

    public float damageMultiplier;
    public float bonusRadius;
    public bool reducedDuration;
    public bool playSfx = true;

    WaitForFixedUpdate fixedWait = new WaitForFixedUpdate();
    string sfxStr = "Explosive Lightning";
    public OnHitHandler myOnHitHandler;
    public AoEGroup myAoeGroup;

    List<Enemy> enemies = new List<Enemy>();
    List<Enemy> fliers = new List<Enemy>();
    Vector3 flierOffset = new Vector3(0, 10, 0);

    public AfterEffectModifier ModToReplace { get { return modToReplace; } }

    public override void HandleAfterEffect(Projectile proj, Enemy enemy)
    {
        Vector3 center;
        if (enemy != null)
        {
            // y is set to 0 for the ground search.
            center = new Vector3(enemy.transform.position.x, 0, enemy.transform.position.z);
        }
        else
        {
            center = new Vector3(proj.transform.position.x, 0, proj.transform.position.z);
        }

        myOnHitHandler.StartCoroutine(Strike(proj, center));
    }

    IEnumerator Strike(Projectile proj, Vector3 center)
    {
        // Example: group radius 3, bonusRadius 1 and a projectile bonus of 0.5 give 4.5.
        float radius = myAoeGroup.unconditionalValue + bonusRadius + proj.bonusRadius;
        float multi = damageMultiplier * proj.damageMultiplier;

        lightningVfx.Play(center).ExpandEffect(radius);

        float t = 0;
        float timer;

        if (reducedDuration)
        {
            timer = 0.5f;
        }
        else
        {
            timer = 1;
        }

        // t advances a fixed 0.02 per physics step, so the wait is 50 steps, or 25 when reduced.
        while (t < timer)
        {
            yield return fixedWait;
            t += 0.02f;
        }

        // These lists are shared by every strike; they are cleared, filled and consumed with no
        // yield in between.
        enemies.Clear();
        fliers.Clear();
        AreaOfEffect.GetEnemiesIn(center, radius, enemies, false);
        // Fliers are searched in a radius-2 area 10 units above the center.
        AreaOfEffect.GetEnemiesIn(center + flierOffset, 2, fliers, true);

        // Enemies found by both searches are added only once.
        for (int i = 0; i < fliers.Count; i++)
        {
            if (!enemies.Contains(fliers[i]))
            {
                enemies.Add(fliers[i]);
            }
        }

        for (int i = 0; i < enemies.Count; i++)
        {
            hitVfx.Play(enemies[i].colliderModel.center);
        }

        myOnHitHandler.EnemyHit(enemies, multi, true);

        if (playSfx)
            MasterAudio.PlaySoundAndForget(sfxStr);
    }

    public void InitializeMod(UpgradeHandler parentUpgradeHandler)
    {
        myOnHitHandler = parentUpgradeHandler.GetComponent<OnHitHandler>();
        myAoeGroup = parentUpgradeHandler.GetComponent<AoEGroup>();
    }
}
