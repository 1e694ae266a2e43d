/*
 * Filters the enemies in range through every conditional, then has the caster's attack handler
 * make a special attack on each remaining enemy, repeated numberOfCasts times. Filtering happens
 * at cast time; the attacks run later in a coroutine on the caster, paced by the two wait
 * settings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Ability", menuName = "Abiilties/Attack All Enemies In Range")]
public class AttackAllInRange : Ability, IUniqueModifier
{
    public List<Conditional> conditionals;
    public float timeBetweenAttacks;
    public float timeBetweenCasts;
    public int numberOfCasts;

    public override bool Cast(List<Enemy> enemiesInRange, Vector3 origin, AbilityCaster parentCaster)
    {
        for (int i = 0; i < conditionals.Count; i++)
        {
            for (int j = 0; j < enemiesInRange.Count; j++)
            {
                // Removing an enemy shifts later items down, so j is stepped back to recheck the
                // same index. This edits the caller's list in place.
                if (!conditionals[i].ConditionFulfilled(enemiesInRange[j]))
                {
                    enemiesInRange.Remove(enemiesInRange[j]);
                    j--;
                }
            }
        }
        parentCaster.StartCoroutine(CastAttacks(enemiesInRange, parentCaster.atk));
        return true;
    }
    private IEnumerator CastAttacks(List<Enemy> enemies, AttackHandler atk)
    {
        // Copies the targets so later changes to the caller's list do not alter this attack
        // sequence.
        List<Enemy> myEnemyList = new List<Enemy>();
        for (int i = 0; i < enemies.Count; i++)
        {
            myEnemyList.Add(enemies[i]);
        }
        WaitForSeconds attackWait = new WaitForSeconds(timeBetweenAttacks);
        WaitForSeconds castWait = new WaitForSeconds(timeBetweenCasts);
        for (int i = 0; i < numberOfCasts; i++)
        {
            for (int j = 0; j < myEnemyList.Count; j++)
            {
                atk.SpecialAttack(myEnemyList[j]);
                if(timeBetweenAttacks > 0)
                {
                    yield return attackWait;
                }
            }
            yield return castWait;
        }
    }
}
