/*
 * On hit, executes the enemy only if every conditional passes; with no conditionals, every enemy
 * hit is executed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/OnHit/Execute")]
public class ExecuteOnHit : OnHitModifier
{
    public override void HandleHit(Enemy enemy)
    {
        for (int i = 0; i < conditionals.Count; i++)
        {
            if (!conditionals[i].ConditionFulfilled(enemy))
            {
                return;
            }
        }

        enemy.health.ExecuteEnemy();
    }
}
