/*
 * On the death of a ground enemy that is not a skeleton and meets every condition, spawns count
 * copies of enemyStats at its position on its path, spaced by spawnDelay.
 */
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Enemy Ability", menuName = "Enemy Abilities/On Death/Spawn Enemy")]
public class SpawnEnemyOnDeath : OnDeathAbility
{
    public EnemyStats enemyStats;
    public int count = 1;
    public float spawnDelay;
    public List<Conditional> conditions;

    public override string AbilityDesc => 
        string.Format(LocalizationManager.GetTranslation("ENEMY.ABILITIES.SPAWNONDEATH"), count, enemyStats.EnemyLabelTranslated);

    private WaitForFixedUpdate fixedWait = new WaitForFixedUpdate();

    public override void HandleAbility(Enemy myEnemyScript)
    {
        if (myEnemyScript.stats.enemyLabel == "Skeleton" || myEnemyScript.stats.isFlier) { return; }
        for (int i = 0; i < conditions.Count; i++)
        {
            if (!conditions[i].ConditionFulfilled(myEnemyScript)) { return; }
        }
        // Raised up front and lowered per spawn, so leftToSpawn covers spawns still pending; the
        // coroutine runs on WaveManager.I so it isn't tied to the dying enemy's object.
        EnemyCollection.leftToSpawn += count;
        WaveManager.I.StartCoroutine(DelayedSpawns(myEnemyScript.transform.position, myEnemyScript.movement.path));
    }

    private IEnumerator DelayedSpawns(Vector3 spawnPos, List<Vector3> path)
    {
        for (int i = 0; i < count; i++)
        {
            GlobalEnemySpawner.I.SpawnEnemy(enemyStats, spawnPos, path);
            EnemyCollection.leftToSpawn--;
            // Waits about spawnDelay / 0.02 fixed updates; 0.1 waits about five, including after
            // the last spawn.
            for (float f = 0; f < spawnDelay; f += 0.02f)
            {
                yield return fixedWait;
            }
        }
    }
}
