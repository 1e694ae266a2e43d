/*
 * Damages every enemy inside this object's trigger collider on a fixed attack interval. Trigger
 * enter and exit keep enemiesInCollider and a per-enemy count of overlapping colliders in step.
 * FixedUpdate prunes dead or disabled enemies, and each time the interval elapses it sends the
 * whole list to the parent's OnHitHandler and, if one is set, to the VFX handler.
 */
using System.Collections.Generic;
using UnityEngine;

public class AttackAllInCollider : MonoBehaviour
{
    [Header("My Handlers")]
    public OnHitHandler myOnHitHandler;
    public AttackSpeedGroup myAttackSpeedGroup;
    public TowerVfxHandler vfxhandler;
    public TargetingHandler myTargetingHandler;

    public bool isActive = true;

    public List<Enemy> enemiesInCollider;

    private float timeSinceLastHit;

    /// <summary>
    /// Counts how many of an enemy's EnemyColliders are inside the trigger, so an enemy with two
    /// colliders leaves the list only after both exit.
    /// </summary>
    [SerializeField]Dictionary<Enemy, int> enemyColliderCt = new Dictionary<Enemy, int>();
    List<Enemy> enemiesToRemove = new List<Enemy>();

    private void Start() // unity method
    {
        GetReferences();
        timeSinceLastHit = 0;
    }

    private void FixedUpdate() // unity method
    {
        if (!isActive)
            return;

        CheckForDeadEnemies();  

        timeSinceLastHit += Time.fixedDeltaTime;
        // The interval is subtracted rather than reset, so leftover time carries over: with 0.5
        // seconds per attack and 0.02 steps, the hit at 0.52 leaves 0.02. At most one attack
        // happens per fixed step.
        if (timeSinceLastHit > myAttackSpeedGroup.secondsPerAttack)
        {
            HandleAttack();
            timeSinceLastHit -= myAttackSpeedGroup.secondsPerAttack;
        }
    }
    void CheckForDeadEnemies()
    {
        for (int i = 0; i < enemiesInCollider.Count; i++)
        {
            if (!enemiesInCollider[i].gameObject.activeSelf || enemiesInCollider[i].health.isDead)
            {
                enemyColliderCt.Remove(enemiesInCollider[i]);
                // The i-- keeps the loop on the element that shifted into the removed slot.
                enemiesInCollider.RemoveAt(i--);
            }
        }
    }
    void HandleAttack()
    {
        myOnHitHandler.EnemyHit(enemiesInCollider, 1);
        if (vfxhandler != null)
        {
            vfxhandler.PlayHit(enemiesInCollider);
        }
    }

    void GetReferences()
    {
        // Only references left empty in the Inspector are looked up in parents. vfxhandler is
        // never looked up and may stay null.
        if (myOnHitHandler == null)
        {
            myOnHitHandler = GetComponentInParent<OnHitHandler>();
        }
        if (myAttackSpeedGroup == null)
        {
            myAttackSpeedGroup = GetComponentInParent<AttackSpeedGroup>();
        }
        if (myTargetingHandler == null)
        {
            myTargetingHandler = GetComponentInParent<TargetingHandler>();
        }
    }

    private void OnTriggerEnter(Collider other) // unity method
    {

        var enemy = other.GetComponent<EnemyCollider>();
        if(enemy == null)
        {
            return;
        }
        var trueEnemy = enemy.enemy;
        // Enemies that are dead, or fliers this tower cannot target, are never counted on entry.
        // Their later exit is ignored because they are not in the list.
        if (trueEnemy.health.isDead)
        {
            return;
        }
        if (!myTargetingHandler.canTargetFliers && trueEnemy.stats.isFlier)
        {
            return;
        }
        if (!enemiesInCollider.Contains(trueEnemy))
        {
            enemiesInCollider.Add(trueEnemy);
            enemyColliderCt.Add(trueEnemy, 1);
        }
        else
        {
            enemyColliderCt[trueEnemy] += 1;
        }
    }

    private void OnTriggerExit(Collider other) // unity method
    {
        var enemy = other.GetComponent<EnemyCollider>();
        if(enemy == null)
        {
            return;
        }
        var trueEnemy = enemy.enemy;
        if (!enemiesInCollider.Contains(trueEnemy))
        {
            return;
        }
        // Fliers are not decremented when this tower cannot target fliers. Entry skips such
        // fliers as well, so they are never listed here.
        if(!myTargetingHandler.canTargetFliers && trueEnemy.stats.isFlier)
        {
            return;
        }
        enemyColliderCt[trueEnemy]--;
        if (enemyColliderCt[trueEnemy] == 0)
        {
            enemyColliderCt.Remove(trueEnemy);
            enemiesInCollider.Remove(trueEnemy);
        }
        
    }
}
