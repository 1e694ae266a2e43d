/*
 * Sums damage from the tower's OnHitHandlers into a lifetime total and a per-wave total. When
 * WaveManager ends a wave, the current wave's total becomes damageLastWave. The tracker registers
 * with GameStatTracker on Start and drops all subscriptions on destroy. The string properties
 * format values for display.
 */
using System.Collections.Generic;
using UnityEngine;

public class TowerDamageTracker : MonoBehaviour
{
    public long totalDamage;
    public long damageLastWave;
    public long damageThisWave;

    [Space]

    public List<OnHitHandler> myOnHitHandlers;

    public string TotalDamageString
    {
        get
        {
            // Values under a billion show grouped digits. Larger ones are divided as floats and
            // shown to three decimals, so 2,345,678,901 becomes "2.346B".
            if (totalDamage < 1000000000L)
            {
                return totalDamage.ToString("N0");
            }
            return (totalDamage / 1e9f).ToString("N3") + "B";
        }
    }
    public string PrevDamageString
    {
        get
        {
            if (damageLastWave < 1000000000L)
            {
                return damageLastWave.ToString("N0");
            }
            return (damageLastWave / 1e9f).ToString("N3") + "B";
        }
    }

    private void Start()
    {
        for (int i = 0; i < myOnHitHandlers.Count; i++)
        {
            myOnHitHandlers[i].onDamageDealt += IncrementDamage;
        }

        WaveManager.I.onEndWave += SetLastWave;

        GameStatTracker.I.damageTrackers.Add(this);
    }

    public void IncrementDamage(int dmg)
    {
        // Int hits accumulate into longs, so totals can pass the int range.
        totalDamage += dmg;
        damageThisWave += dmg;
    }

    public void SetLastWave()
    {
        damageLastWave = damageThisWave;
        damageThisWave = 0;
    }

    private void OnDestroy()
    {
        for (int i = 0; i < myOnHitHandlers.Count; i++)
        {
            myOnHitHandlers[i].onDamageDealt -= IncrementDamage;
        }

        WaveManager.I.onEndWave -= SetLastWave;

        GameStatTracker.I.damageTrackers.Remove(this);
    }
}
