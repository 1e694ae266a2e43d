/*
 * Runs one ability on a tower: it keeps a private copy of the ability asset, casts it when it is
 * ready during a wave, and tracks a cooldown that ends either after a number of the tower's
 * attacks or after a timer. The caster registers itself with AbilityManager whenever an ability is
 * set and unregisters on replacement or destruction. The onEndWave subscription made in Start
 * makes the ability ready again at each wave end. CanAutoCast lets outside code decide when to
 * fire, based on the ability's auto-cast rule.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;

public class AbilityCaster : MonoBehaviour
{
    public Ability ability;
    public bool abilityIsReady;

    AbilityCooldownType cooldownType;
    WaitForSeconds cooldownTime;
    public float cooldownSeconds;
    int currentAttack;
    int attackCount;

    public List<Transform> abilityOriginTransforms;

    public AttackHandler atk;
    RangeHandler range;

    Coroutine timedCoroutine;

    private void Awake()
    {
        atk = GetComponent<AttackHandler>();
        range = GetComponent<RangeHandler>();
    }

    private void Start()
    {
        if (ability != null)
            SetAbility(ability);

        WaveManager.I.onEndWave += ResetCooldown;
    }

    /// <summary>
    /// Registration is removed first and added again at the end, so the manager sees the caster
    /// with its newest ability. Outside a wave the ability starts ready; during a wave it starts on
    /// cooldown.
    /// </summary>
    public void SetAbility(Ability a)
    {
        DeleteAbility();

        // Instantiate copies the ScriptableObject, so any state an ability stores on itself, such
        // as cached tower references, belongs to this caster and not to the shared asset.
        Ability newAbility = Instantiate(a);

        ability = newAbility;
        SetCooldown(newAbility);

        if (WaveManager.I.waveHasStarted)
            StartCooldown();
        else
            ReadyAbility();

        AbilityManager.I.SetAbility(this);
    }

    /// <summary>
    /// Casting is refused unless an ability is set, it is ready and a wave is running. If Cast
    /// reports false, no sound plays, no cooldown starts and the stat counter does not increase, so
    /// the ability stays ready for another try.
    /// </summary>
    public void CastAbility()
    {
        if (ability == null || !abilityIsReady || !WaveManager.I.waveHasStarted)
            return;

        List<Enemy> enemiesInRange = null;

        // Without a RangeHandler the ability receives null instead of a list.
        if (range != null)
            enemiesInRange = range.GetEnemies();

        Vector3 abilityOrigin = FindOrigin();

        bool didCast = ability.Cast(enemiesInRange, abilityOrigin, this);

        if (!didCast)
            return;

        if (ability.playSound)
            MasterAudio.PlaySoundAndForget(ability.soundName);

        StartCooldown();

        GameStatTracker.I.abilityCt++;
    }

    /// <summary>
    /// Uses the first origin transform whose GameObject name equals the ability's name, and falls
    /// back to the caster's own position.
    /// </summary>
    Vector3 FindOrigin()
    {
        for (int i = 0; i < abilityOriginTransforms.Count; i++)
        {
            if (abilityOriginTransforms[i].gameObject.name == ability.abilityName)
                return abilityOriginTransforms[i].position;
        }

        return transform.position;
    }

    void ReadyAbility()
    {
        abilityIsReady = true;
    }

    /// <summary>
    /// Attack cooldowns count this tower's attacks through the onAttack event; removing the handler
    /// before adding it keeps it subscribed once, even if a cooldown restarts before it finished.
    /// Timed cooldowns replace any timer that is still running.
    /// </summary>
    void StartCooldown()
    {
        abilityIsReady = false;

        switch (cooldownType)
        {
            case AbilityCooldownType.Attacks:
                currentAttack = 0;
                atk.onAttack -= TickDownAttack;
                atk.onAttack += TickDownAttack;
                break;
            case AbilityCooldownType.Timed:

                if (timedCoroutine != null)
                    StopCoroutine(timedCoroutine);

                timedCoroutine = StartCoroutine(TimedCooldown());
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Example: with attackCount 3, the third attack after the cast makes the ability ready, and
    /// the handler unsubscribes until the next cooldown.
    /// </summary>
    void TickDownAttack(Enemy e)
    {
        currentAttack++;

        if (currentAttack < attackCount)
            return;

        abilityIsReady = true;
        atk.onAttack -= TickDownAttack;
    }

    IEnumerator TimedCooldown()
    {
        yield return cooldownTime;
        ReadyAbility();
    }

    /// <summary>
    /// The WaitForSeconds is built once per ability change and reused by every timed cooldown.
    /// Attack cooldowns clear the wait; Timed leaves attackCount at its earlier value.
    /// </summary>
    void SetCooldown(Ability a)
    {
        switch (a.cooldownType)
        {
            case AbilityCooldownType.Attacks:
                attackCount = a.attackCount;
                cooldownTime = null;
                break;
            case AbilityCooldownType.Timed:
                cooldownTime = new WaitForSeconds(a.timer);
                cooldownSeconds = a.timer;
                break;
            default:
                break;
        }

        cooldownType = a.cooldownType;
    }

    /// <summary>
    /// Called at wave end: cancels a running timer and marks the ability ready.
    /// </summary>
    void ResetCooldown()
    {
        if (timedCoroutine != null)
            StopCoroutine(timedCoroutine);

        ReadyAbility();
    }

    /// <summary>
    /// MinEnemiesInRange counts enemies from this tower's RangeHandler, while MinEnemiesOnScreen
    /// uses the global count of enemies left. Any other type allows casting.
    /// </summary>
    public bool CanAutoCast()
    {
        if (!abilityIsReady)
            return false;

        switch (ability.autoCastType)
        {
            case Ability.AutoCastType.Asap:
                return true;
            case Ability.AutoCastType.MinEnemiesInRange:
                return range.GetEnemies().Count >= ability.minEnemies;
            case Ability.AutoCastType.MinEnemiesOnScreen:
                return EnemyCollection.enemiesLeft >= ability.minEnemies;
            default:
                return true;
        }
    }

    void DeleteAbility()
    {
        AbilityManager.I.RemoveAbility(this);
    }

    private void OnDestroy()
    {
        DeleteAbility();

        WaveManager.I.onEndWave -= ResetCooldown;
    }
}
