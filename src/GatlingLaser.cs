/*
 * Fires a delayed beam whose damage equals what the tower dealt since the previous beam. Start
 * hooks the tower's OnHitHandler to accumulate damage, and hooks the ramping attack handler's
 * cooldown event to start a beam. Each beam aims at the first target, waits damageDelay, and hits
 * every enemy the EnemyCollector holds. It then waits disableDelay, hides itself and resets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GatlingLaser : MonoBehaviour
{
    public float damageDelay;
    public float disableDelay;
    public GameObject laserGo;
    //handlers
    private RampingAttackHandler rampingAttackHandler;
    private TargetingHandler myTargetingHandler;
    private RangeHandler myRangeHandler;
    private OnHitHandler myOnHitHandler;
    private TowerVfxHandler vfxHandler;
    private EnemyCollector collector;

    /// <summary>
    /// Running total of the damage reported by onDamageDealt; ClearDamage zeroes it after each
    /// beam.
    /// </summary>
    private int damageDealt = 0;
    private WaitForFixedUpdate wait = new WaitForFixedUpdate();
    private TowerDamageTracker damageTracker;

    // Start is called before the first frame update
    void Start()
    {
        rampingAttackHandler = GetComponentInParent<RampingAttackHandler>();
        myTargetingHandler = GetComponentInParent<TargetingHandler>();
        myRangeHandler = GetComponentInParent<RangeHandler>();
        myOnHitHandler = GetComponentInParent<OnHitHandler>();
        damageTracker = GetComponentInParent<TowerDamageTracker>();
        vfxHandler = GetComponent<TowerVfxHandler>();
        collector = GetComponent<EnemyCollector>();

        myOnHitHandler.onDamageDealt += AddDamage;
        rampingAttackHandler.onCooldown += BeginLaserSequence;
    }

    private void BeginLaserSequence()
    {
        HandleRotation();
        laserGo.SetActive(true);
        StartCoroutine(WaitForLaser());
    }

    private void HandleRotation()
    {
        List<Enemy> eList = myRangeHandler.GetEnemies();
        List<Enemy> targets = myTargetingHandler.GetTargetFrom(eList);
        // Only the first target from the targeting handler is used for aiming, and a null entry
        // leaves the current rotation unchanged.
        Enemy target = targets[0];

        if (target == null) return;
        transform.LookAt(target.transform);
    }

    private IEnumerator WaitForLaser()
    {
        float counter = 0;
        // Counts 0.02 per fixed step, so a damageDelay of 0.5 waits 25 fixed steps before damage
        // lands.
        while(counter < damageDelay)
        {
            counter += 0.02f;
            yield return wait;
        }
        HandleLaser();
        counter = 0;
        while(counter < disableDelay)
        {
            counter += 0.02f;
            yield return wait;
        }
        laserGo.SetActive(false);
        // Clearing the collector and restoring the 90 degree X rotation prepares the beam for the
        // next sequence.
        collector.enemiesInRange.Clear();
        transform.rotation = Quaternion.Euler(90, 0, 0);
    }

    private void HandleLaser()
    {
        List<Enemy> enemies = collector.enemiesInRange;
        vfxHandler.PlayHit(enemies);
        int totalDamage = 0;
        for(int i = 0; i < enemies.Count; i++)
        {
            // Each enemy takes the whole accumulated amount. Hits of 30 and 45 since the last beam
            // mean 75 to every enemy in the beam, and the summed results go to the damage tracker.
            totalDamage += enemies[i].health.DamageBy(damageDealt, 99999, true);
        }
        damageTracker.IncrementDamage(totalDamage);
        ClearDamage();
    }

    void AddDamage(int dmg)
    {
        damageDealt += dmg;
    }
    void ClearDamage()
    {
        damageDealt = 0;
    }

    private void OnDestroy()
    {
        rampingAttackHandler.onCooldown -= BeginLaserSequence;
        myOnHitHandler.onDamageDealt -= AddDamage;
    }
}
