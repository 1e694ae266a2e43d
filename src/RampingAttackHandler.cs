/*
 * Attack handler whose seconds per attack starts at minSpeedGroup's slow value and, while
 * attacking, falls linearly to attackSpeedGroup's fast value over rampTime. Passing the fast value
 * starts HoldMaxSpeed for maxSpeedDuration, then Cooldown for cooldownDuration. Cooldown resets to
 * the slow value and ramps again if enemies remain in range. When neither ramping nor in those
 * phases, Update moves secPerAtk back toward the slow value at the same rate. onMaxSpeed,
 * onCooldown and onCooldownEnd report the phase changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RampingAttackHandler : AttackHandler
{
    public AttackSpeedGroup minSpeedGroup;
    /// <summary>
    /// maxSPA is the slow end (more seconds per attack) and minSPA is the fast end.
    /// </summary>
    float maxSPA;
    float minSPA;
    public float rampTime;
    float SPAreductionPerSec;
    [SerializeField] bool ramping;
    public bool isAtMax;
    [SerializeField] bool isOnCooldown;
    public float maxSpeedDuration;
    public Coroutine maxSpeedCo;
    public float maxTimer;
    public float cooldownDuration;
    public Coroutine cooldownCo;

    WaitForFixedUpdate fixedWait = new WaitForFixedUpdate();

    public event System.Action onMaxSpeed;
    public event System.Action onCooldown;
    public event System.Action onCooldownEnd;

    void Start()
    {
        SetRampSpeed();
        secPerAtk = minSpeedGroup.secondsPerAttack;
    }

    public void BeginMaxSpeed()
    {
        if(maxSpeedCo != null)
        {
            StopCoroutine(maxSpeedCo);
        }
        maxSpeedCo = StartCoroutine(HoldMaxSpeed());
        // StartCoroutine runs HoldMaxSpeed up to its first yield, so secPerAtk and isAtMax are
        // already set when listeners hear onMaxSpeed.
        onMaxSpeed?.Invoke();
    }

    IEnumerator HoldMaxSpeed()
    {

        secPerAtk = minSPA;
        isAtMax = true;
        isOnCooldown = false;
        maxTimer = maxSpeedDuration;
        float elapsedTime = 0;
        // The timer counts 0.02 per fixed step, so real time matches maxSpeedDuration only with a
        // 0.02 s fixed timestep, which is Unity's default.
        while (elapsedTime < maxTimer)
        {
            elapsedTime += 0.02f;
            yield return fixedWait;
        }
        isAtMax = false;
        BeginCooldown();
    }

    public void BeginCooldown()
    {
        if (cooldownCo != null)
        {
            StopCoroutine(cooldownCo);
        }
        cooldownCo = StartCoroutine(Cooldown());
    }

    IEnumerator Cooldown()
    {
        secPerAtk = cooldownDuration;
        isOnCooldown = true;
        ramping = false;
        isAtMax = false;
        onCooldown?.Invoke();
        for (float i = 0; i < cooldownDuration; i+=0.02f)
        {
            yield return fixedWait;
        }
        
        onCooldownEnd?.Invoke();
        isOnCooldown = false;
        isAtMax = false;
        secPerAtk = minSpeedGroup.secondsPerAttack;
        if (rangeHandler.GetEnemies().Count > 0)
        {
            BeginRamping();
        }
    }

    private void Update()
    {
        // The coroutines own secPerAtk during the max and cooldown phases.
        if (isAtMax || isOnCooldown) { return; }
        if (ramping)
        {
            secPerAtk -= SPAreductionPerSec * Time.deltaTime;
            if (secPerAtk < minSPA)
            {
                BeginMaxSpeed();     
            }
        }
        else
        {            
            secPerAtk += SPAreductionPerSec * Time.deltaTime;
            if (secPerAtk > maxSPA)
            {
                secPerAtk = maxSPA;
            }
        }
    }

    public void SetRampSpeed()
    {
        minSPA = attackSpeedGroup.secondsPerAttack;
        maxSPA = minSpeedGroup.secondsPerAttack;
        float diff = maxSPA - minSPA;
        // For example, a slow value of 2 s, a fast value of 0.5 s and rampTime 3 give 0.5 seconds
        // of reduction per second.
        SPAreductionPerSec = diff / rampTime;
        if(secPerAtk > minSpeedGroup.secondsPerAttack)
        {
            secPerAtk = minSpeedGroup.secondsPerAttack;
        }
    }

    void BeginRamping()
    {        
        if (ramping)
        {
            return;
        }
        ramping = true;
    }

    private void StopRamping()
    {
        ramping = false;
    }

    public override void SetListeners()
    {
        attackSpeedGroup.onModifierChange += SetRampSpeed;
        minSpeedGroup.onModifierChange += SetRampSpeed;
        rangeHandler.onEnemyDetected += StartAttacking;
        onStartAttacking += BeginRamping;
        onStopAttacking += StopRamping;
    }
}
