/*
 * Keeps a static registry of living enemies and raises onNoEnemies once a wave has nothing left to
 * spawn and nothing alive. RemoveEnemy triggers the check, which runs as a coroutine on
 * WaveManager because this class is not a MonoBehaviour. The event fires only if the condition
 * still holds after a short delay and the wave has started.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyCollection
{
    public static List<Enemy> enemyCollection = new List<Enemy>();

    public static int enemiesLeft = 0;

    public static int leftToSpawn;

    static Coroutine endWaveCo;

    public static event Action onNoEnemies;

    public static void AddEnemy(Enemy enemy)
    {
        enemyCollection.Add(enemy);

        enemiesLeft++;
    }

    public static void RemoveEnemy(Enemy enemy)
    {
        // Enemies not in the list are ignored, so removing the same enemy twice lowers enemiesLeft
        // only once.
        if(!enemyCollection.Contains(enemy))
        {
            return;
        }

        enemyCollection.Remove(enemy);

        enemiesLeft--;

        if(leftToSpawn < 1 && enemyCollection.Count < 1 && enemiesLeft < 1)
        {
            AttemptEndWave();
        }
    }

    static void AttemptEndWave()
    {
        if(!GameEndHandler.I.playerIsAlive)
        {
            return;
        }

        // Only one pending end check exists at a time; a newer removal restarts the delay.
        if(endWaveCo != null)
        {
            WaveManager.I.StopCoroutine(endWaveCo);
        }

        endWaveCo = WaveManager.I.StartCoroutine(EndWave());
    }

    static IEnumerator EndWave()
    {
        // The 0.25 s wait plus the repeated check lets an enemy added during that window stop the
        // event.
        yield return new WaitForSeconds(0.25f);
        if(!WaveManager.I.waveHasStarted)
        {
            yield break;
        }

        if(leftToSpawn < 1 && enemyCollection.Count < 1 && enemiesLeft < 1)
        {
            onNoEnemies?.Invoke();
        }
    }

    public static List<Enemy> GetEnemiesOfType(EnemyStats enemyType)
    {
        List<Enemy> enemies = new List<Enemy>();

        for(int i = 0; i < enemyCollection.Count; i++)
        {
            if(enemyCollection[i].stats.enemyLabel == enemyType.enemyLabel)
            {
                enemies.Add(enemyCollection[i]);  
            } 
        }

        return enemies;
    }

    public static void StopEnemyMovement()
    {
        for(int i = 0; i < enemyCollection.Count; i++)
        {
            enemyCollection[i].movement.EndMovement();
        }
    }
}
