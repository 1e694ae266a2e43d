/*
 * Makes attackHandler run a special attack on each enemy reported by rangeHandler, after filtering
 * them to fliers, ground units or both according to the two flags passed to AttackAll.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArcherAllAttacker : MonoBehaviour
{

    public AttackHandler attackHandler;
    public RangeHandler rangeHandler;

    public void AttackAll(bool targetFliers, bool targetGround)
    {
        List<Enemy> enemies = GetEnemies(targetFliers, targetGround);
        DealDamage(enemies);
    }

    private List<Enemy> GetEnemies(bool targetFliers, bool targetGround)
    {
        List<Enemy> allEnemies = rangeHandler.GetEnemies();
        // An enemy is kept when it is a flier and targetFliers is set, or when it is not a flier
        // and targetGround is set, so with both flags false the list empties. Decrementing i after
        // RemoveAt re-checks the element that shifted into slot i.
        for (int i = 0; i < allEnemies.Count; i++)
        {
            if (targetFliers && allEnemies[i].stats.isFlier)
            {
                continue;
            }

            if (targetGround && !allEnemies[i].stats.isFlier)
            {
                continue;
            }

            allEnemies.RemoveAt(i--);
        }

        return allEnemies;
    }

    private void DealDamage(List<Enemy> enemies)
    {
        for (int i = 0; i < enemies.Count; i++)
        {
            attackHandler.SpecialAttack(enemies[i]);
        }
    }
}
