/*
 * Tower modifier that reloads an ammo-based tower when a hit includes an enemy passing this
 * modifier's conditionals.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Reload Ammo")]
public class ReloadAmmo : TowerModifier
{
    AmmoAttackHandler attackHandler;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        OnHitHandler onHit = mono.GetComponent<OnHitHandler>();
        attackHandler = mono.GetComponent<AmmoAttackHandler>();

        // Reloading depends on OnHitHandler reporting each batch of enemies hit.
        onHit.onEnemiesHit += CheckEnemiesHit;
    }

    void CheckEnemiesHit(List<Enemy> enemies)
    {
        for (int i = 0; i < enemies.Count; i++)
        {
            // Radius defaults to 0 for AoE conditionals, and an empty conditional list lets any
            // hit enemy trigger the reload.
            if (ConditionalsFullfilled(enemies[i]))
            {
                attackHandler.Reload();
                // Returning after the first match limits each hit batch to one reload.
                return;
            }
        }
    }
}
