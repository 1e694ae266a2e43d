/*
 * This single-instance manager executes marked enemies once their health fraction falls to or
 * below a threshold. The threshold is read from thresholdList at the fire tier index, once at
 * start and again on each fire upgrade. On every physics step the marked list is scanned, and each
 * enemy under the threshold is executed with the execute VFX.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeathMarkManager : MonoBehaviour
{
    public float threshold;
    public VFX executeVfx;
    private List<EnemyHealth> markedEnemies = new List<EnemyHealth>();
    public List<float> thresholdList = new List<float>();

    public static DeathMarkManager I;

    private EnemyHealth enemy;
    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
    }

    private void Start()
    {
        TileTierHandler.I.onFireUpgrade += DetermineThreshold;

        DetermineThreshold(TileTierHandler.I.fireTier);
    }

    private void DetermineThreshold(int tier)
    {
        threshold = thresholdList[tier];
    }

    private void FixedUpdate()
    {
        CheckEnemyHealth();
    }

    private void CheckEnemyHealth()
    {
        for (int i = 0; i < markedEnemies.Count; i++)
        {
            enemy = markedEnemies[i];

            // For example, 30 of 200 health is 0.15, which is executed at a threshold of 0.2. The
            // float casts keep the ratio fractional.
            if ((float)enemy.currentHealth / (float)enemy.maxHealth <= threshold)
            {
                HandleExecution(enemy);
                // The index steps back so that, if execution removed this entry from the list, the
                // next entry isn't skipped.
                i--;
            }
        }
    }

    public void AddEnemy(Enemy e)
    {
        // Marking the same enemy twice adds it only once.
        if (markedEnemies.Contains(e.health)) return;

        markedEnemies.Add(e.health);
    }

    public void RemoveEnemy(Enemy e)
    {
        markedEnemies.Remove(e.health);
    }

    private void HandleExecution(EnemyHealth e)
    {
        e.ExecuteEnemy();
        executeVfx.Play(e.enemy.colliderModel.center.position);
    }

    private void OnDestroy()
    {
        TileTierHandler.I.onFireUpgrade -= DetermineThreshold;
    }
}
