/*
 * This keeps an enemy's buffs, with each one's remaining seconds held at the same index in
 * buffTimes. ApplyBuff checks every conditional, then refreshes or stacks an existing buff, or
 * adds and applies a new one. Update counts times down by frame time and removes expired buffs
 * that are not permanent. All buffs are removed on death and on disable.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyBuffHandler : MonoBehaviour
{
    private Enemy myEnemy;
    [SerializeField]private List<Buff> buffs = new();
    [SerializeField] private List<float> buffTimes = new();
    public bool showBuffs;

    private void Awake()
    {
        myEnemy = GetComponent<Enemy>();
        myEnemy.health.onDeath += ClearBuffs;
    }

    private void Update()
    {
        TickDownBuffs();
    }

    private void TickDownBuffs()
    {
        for (int i = 0; i < buffs.Count; i++)
        {
            // Permanent buffs keep their entry, and their time is never reduced.
            if (!buffs[i].isPermanent)
            {
                buffTimes[i] -= Time.deltaTime;

                if (buffTimes[i] < 0)
                {
                    buffs[i].RemoveBuff(myEnemy);
                    // If the lists are empty after RemoveBuff, the loop stops instead of removing
                    // from an empty list.
                    if (buffs.Count == 0)
                    {
                        break;
                    }

                    buffs.RemoveAt(i);
                    buffTimes.RemoveAt(i);
                    // The index steps back so the entry that shifted into i is checked on this
                    // pass.
                    i--;

                }

            }
        }
    }

    public void ApplyBuff(Buff buff)
    {
        //check if the enemy meets all conditions
        for (int i = 0; i < buff.conditionals.Count; i++)
        {
            if (!buff.conditionals[i].ConditionFulfilled(myEnemy))
            {
                return;
            }
        }
        // Identity is the Buff asset reference. A refresh resets the first matching time to the
        // full duration, and a stackable buff then also gets a new entry and applies again.
        if (buffs.Contains(buff))
        {
            if (buff.refreshOnHit)
            {
                buffTimes[buffs.IndexOf(buff)] = buff.duration;
            }

            if (!buff.canStack)
            {
                return;
            }
        }

        buffs.Add(buff);
        buffTimes.Add(buff.duration);
        buff.ApplyBuff(myEnemy);
        
    }

    private void ClearBuffs()
    {
        for (int i = 0; i < buffs.Count; i++)
        {
            buffs[i].RemoveBuff(myEnemy);
        }

        buffs.Clear();
        buffTimes.Clear();
    }

    public void RemoveBuff(Buff buff)
    {
        for (int i = 0; i < buffs.Count; i++)
        {
            if (buff == buffs[i])
            {
                // Only the first matching entry of a stacked buff is removed.
                buff.RemoveBuff(myEnemy);

                buffs.RemoveAt(i);
                buffTimes.RemoveAt(i);

                return;
            }
        }
    }

    private void OnDisable()
    {
        ClearBuffs();
    }

    private void OnDestroy()
    {
        myEnemy.health.onDeath -= ClearBuffs;
    }
}
