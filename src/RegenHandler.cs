/*
 * Drives an enemy's periodic health change using two independent timers in FixedUpdate. On each
 * shared tickRate interval it heals by regenPerSecond when that exceeds 1. On each
 * negRegenTickRate interval it deals true damage equal to the absolute value of regenPerSecond,
 * when that is negative and negative regen is enabled. Unhealable time clears
 * EnemyHealth.isHealable, and Update restores it when the timer runs out.
 */
using UnityEngine;

public class RegenHandler : MonoBehaviour
{
    private EnemyHealth health;

    public float negRegenTickRate = 0.5f;
    public int regenPerSecond;
    /// <summary>
    /// Static, so SetTickRate changes the heal interval for every instance. Until it is called the
    /// value is 0, and the heal check passes on every fixed step.
    /// </summary>
    private static float tickRate;

    public bool negRegenDealsDamage;
    public TowerDamageTracker negRegenDamageTracker;
    private WaitForSeconds waitOneSec = new WaitForSeconds(1);
    public float regenMultiplier = 1;

    private float unhealableTime;
    private float timeSinceLastTick;
    private float timeSinceLastDmg;

    private void Awake()
    {
        health = GetComponent<EnemyHealth>();
    }

    private void Update()
    {
        TickDownUnhealable();
    }

    private void FixedUpdate()
    {
        timeSinceLastTick += Time.fixedDeltaTime;
        timeSinceLastDmg += Time.fixedDeltaTime;

        if (timeSinceLastTick > tickRate)
        {
            // Subtracting instead of zeroing keeps the overshoot: a 1.0 interval with 1.02
            // accumulated leaves 0.02 toward the next tick.
            timeSinceLastTick -= tickRate;
            if (regenPerSecond > 1)
            {
                health.HealBy(regenPerSecond);
            }
        }
        if (timeSinceLastDmg > negRegenTickRate)
        {
            timeSinceLastDmg -= negRegenTickRate;
            if (negRegenDealsDamage && regenPerSecond < 0)
            {
                DealNegativeRegenDamage();
            }
        }
    }

    private void OnEnable()
    {
        timeSinceLastTick = 0;
        negRegenDealsDamage = false;
    }

    public void SetRegenTo(int hpPerSec)
    {
        regenPerSecond = hpPerSec;
    }
    public void AddUnhealableTime(float t)
    {
        SetRegenStateTo(false);
        // A negative remainder left after expiry is replaced, not added to, so new time isn't
        // shortened by the overshoot.
        if (unhealableTime < 0)
        {
            unhealableTime = t;
        }
        else
        {
            unhealableTime += t;
        }
    }

    private void TickDownUnhealable()
    {
        if (unhealableTime > 0)
        {
            unhealableTime -= Time.deltaTime;
            if (unhealableTime < 0)
            {
                SetRegenStateTo(true);
            }
        }
    }
    

    private void DealNegativeRegenDamage()
    {
        int amountOfDamage = Mathf.Abs(regenPerSecond);
        health.TrueDamageBy(amountOfDamage);
        
        if (negRegenDamageTracker != null)
        {
            negRegenDamageTracker.IncrementDamage(amountOfDamage);
        }
    }

    public void SetRegenStateTo(bool val)
    {
        health.isHealable = val;
    }

    public static void SetTickRate(float rate)
    {
        tickRate = rate;
    }

    private void OnDisable()
    {
       negRegenDamageTracker = null;
    }
}
