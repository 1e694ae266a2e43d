/*
 * Tracks a damage-taken bonus that MEGA trap hits stack on enemies. HandleHit raises the enemy's
 * damageMultiplier by multiPerHit and records the running total in a per-enemy entry, whose timer
 * each hit refreshes. Every fixed step, ClearDeadAndExpired ages those entries and takes the bonus
 * back off once it times out or the enemy reaches the end of its path.
 */
using System.Collections.Generic;
using UnityEngine;

public class MegaTrapDebuffer : MonoBehaviour
{
    public float debuffDuration;

    public bool stunEnemies;
    public float multiThreshold;
    public float stunDuration;

    public bool generateSporeOnEnemyDeath;

    public float multiPerHit = 0.01f;

    private Dictionary<Enemy, MegaDebuffData> debuffDict = new Dictionary<Enemy, MegaDebuffData>();

    List<Enemy> enemiesToClear = new List<Enemy>();

    public MushroomTrapHandler myTrapHandler;

    Enemy e;
    MegaDebuffData data;

    private void FixedUpdate()
    {
        ClearDeadAndExpired();
    }

    void ClearDeadAndExpired()
    {
        enemiesToClear.Clear();

        foreach (KeyValuePair<Enemy, MegaDebuffData> item in debuffDict)
        {
            e = item.Key;
            data = item.Value;

            data.timeLeft -= Time.fixedDeltaTime;


            if (e.health.isDead)
            {
                enemiesToClear.Add(e);

                if (generateSporeOnEnemyDeath)
                {
                    // Dead enemies are dropped without reverting their multiplier, and each one
                    // can optionally yield one global spore.
                    GlobalSporeGenerator.I.GenerateGlobalSpores(1);
                }
            }
            else if (data.timeLeft <= 0 || e.movement.hasReachedPath)
            {
                enemiesToClear.Add(e);
                e.health.damageMultiplier -= data.multi;
            }
        }


        // Entries are removed after the foreach because a Dictionary cannot be modified while it
        // is being enumerated.
        for (int i = 0; i < enemiesToClear.Count; i++)
        {
            debuffDict.Remove(enemiesToClear[i]);
        }
    }


    public void HandleHit(Enemy enemy)
    {
        enemy.health.damageMultiplier += multiPerHit;

        if (!debuffDict.ContainsKey(enemy))
        {
            debuffDict.Add(enemy, new MegaDebuffData(debuffDuration, multiPerHit));
        }
        else
        {
            MegaDebuffData data = debuffDict[enemy];

            data.timeLeft = debuffDuration;
            data.multi += multiPerHit;

            if (stunEnemies)
            {
                // The stun is checked only on repeat hits and happens at most once per entry. For
                // example, multiPerHit 0.25 and multiThreshold 0.5 stun on the second hit.
                if (!data.hasBeenStunned)
                {
                    if (data.multi >= multiThreshold)
                    {
                        enemy.movement.crowdControl.AddStun(stunDuration, true);
                        data.hasBeenStunned = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// A class rather than a struct, so edits made through the reference taken from the dictionary
    /// stick without writing the entry back.
    /// </summary>
    private class MegaDebuffData
    {
        public float timeLeft;
        public float multi;
        public bool hasBeenStunned;

        public MegaDebuffData(float _timeLeft, float _multi)
        {
            timeLeft = _timeLeft;
            multi = _multi;
        }
    }
}
