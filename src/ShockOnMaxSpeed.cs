/*
 * Shocks all enemies around a ramping tower each time it reports reaching maximum attack speed.
 * HandleTowerMod only subscribes to onMaxSpeed. ApplyShock then plays the optional VFX at the
 * tower, gathers the enemies within radius, and gives each a new counting-down ShockedEffect
 * lasting shockTime.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Gatling/Shock on Max Attack Speed")]
public class ShockOnMaxSpeed : TowerModifier, IUniqueModifier
{
    public float radius;
    public float shockTime;
    public ShockStats shockStats;

    public VFX applyVfx;

    private List<Enemy> enemies = new List<Enemy>();
    private RampingAttackHandler atk;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        atk = mono.GetComponent<RampingAttackHandler>();
        if (atk == null)
        {
            Debug.LogError("Error: No Ramping attack handler found!");
            return;
        }
        atk.onMaxSpeed += ApplyShock;
    }

    private void ApplyShock()
    {
        // The list is reused across shocks, so it is cleared before each gathering.
        enemies.Clear();
        Vector3 point = atk.transform.position;
        if (applyVfx != null)
        {
            applyVfx.Play(point);
        }
        AreaOfEffect.GetEnemiesIn(point, radius, enemies, true);
        for(int i = 0; i < enemies.Count; i++)
        {
            ShockedEffect sEffect = new ShockedEffect(enemies[i], shockTime, shockStats);
            sEffect.isCountingDown = true;
            enemies[i].effectTracker.AddEffect(sEffect, true);
        }
    }

    private void OnDestroy()
    {
        atk.onMaxSpeed -= ApplyShock;
    }
}
