/*
 * Central component of a pooled enemy. Awake caches the sibling components and wires their events
 * so that death, reaching the base and checkpoint loading all lead back to ReturnEnemyToPool or
 * RemoveFromLists. A dead enemy leaves the containers and the enemy collection at once but stays
 * active until its death animation ends; any other return deactivates it immediately. The visual
 * model is linked later through SetAnimatorEvents, and OnDisable undoes that link so a reused
 * enemy can take a different model.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : PooledMonoBehaviour
{
    public EnemyHealth health;
    public EnemyMovement movement;
    public ArmorHandler armorHandler;
    public RegenHandler regenHandler;
    public LootHandler lootHandler;
    public EnemyAbilityHandler myAbilityHandler;
    public EnemyBuffHandler buffHandler;
    public EnemyStats stats;
    public EffectTracker effectTracker;
    /// <summary>
    /// Tiles the enemy is currently inside; EnemyContainer adds and removes entries on trigger
    /// enter and exit.
    /// </summary>
    public List<EnemyContainer> containers;
    public EnemyCollider colliderModel;

    [SerializeField] private EnemyAnimator enemyAnimator;
    EnemyRotator enemyRotator;

    [HideInInspector] public bool anyCanTarget;


    #region INIT

    private void Awake()
    {       
        health = GetComponent<EnemyHealth>();
        movement = GetComponent<EnemyMovement>();
        effectTracker = GetComponent<EffectTracker>();
        armorHandler = GetComponent<ArmorHandler>();
        regenHandler = GetComponent<RegenHandler>();
        lootHandler = GetComponent<LootHandler>();
        myAbilityHandler = GetComponent<EnemyAbilityHandler>();
        buffHandler = GetComponent<EnemyBuffHandler>();
        enemyRotator = GetComponent<EnemyRotator>();

        //Add events to health
        health.onDeath += lootHandler.HandleSoulGain;
        health.onDeath += ReturnEnemyToPool;
        health.onDeath += movement.EndMovement;

        //Resets on Checkpoint
        CheckpointLoader.I.onLoadCheckpoint += ReturnEnemyToPool;

        //Add events to movement
        movement.onReachedPath += RemoveFromLists;



    }

    public void RemoveFromLists()
    {
        //Remove from containers
        for (int i = 0; i < containers.Count; i++)
        {
            containers[i].enemies.Remove(this);
        }
        //Remove from collection
        EnemyCollection.RemoveEnemy(this);
    }


    private void ReturnEnemyToPool()
    { 
        // Skips enemies that are already inactive, so a checkpoint load or a second call does not
        // process a pooled enemy twice.
        if (!gameObject.activeInHierarchy || !gameObject.activeSelf)
            return;

        RemoveFromLists();

        // A dead enemy waits for its death animation before deactivating; an enemy removed alive,
        // as on checkpoint load, vanishes at once.
        if (health.isDead)
        {
            StartCoroutine(DelayedDisable());
            return;
        }

        gameObject.SetActive(false);
    }

    IEnumerator DelayedDisable()
    {
        // Without an animator the wait is zero seconds.
        float duration = enemyAnimator != null ? enemyAnimator.HandleDeathAnimation() : 0f;
        yield return new WaitForSeconds(duration);
        gameObject.SetActive(false);
    }

    public void SetAnimatorEvents()
    {
        // Searches the children for the animator, so this must run after the model is parented
        // under the enemy, as EnemyStatSetter does.
        enemyAnimator = GetComponentInChildren<EnemyAnimator>();

        if (enemyAnimator == null)
            return;

        enemyAnimator.movementScript = movement;
        movement.onNewTarget += enemyRotator.SetRotation;
    }

    void RemoveAnimatorEvents()
    {
        if (enemyAnimator == null)
            return;

        enemyAnimator.movementScript = null;
        // Unsubscribing here keeps a reused enemy from stacking rotation handlers each time a
        // model is attached.
        movement.onNewTarget -= enemyRotator.SetRotation;
        enemyAnimator = null;
    }

    #endregion
    private void OnDisable()
    {
        base.OnDisable();

        stats = null; //Forget enemy stats
        
        // The model is a separately pooled object, so it is deactivated here rather than
        // destroyed.
        if(colliderModel != null)
        colliderModel.gameObject.SetActive(false);
        RemoveAnimatorEvents();
    }

    private void OnDestroy()
    {
        // C# events keep references to their handlers, so unsubscribing stops the checkpoint
        // loader singleton from calling into a destroyed enemy.
        health.onDeath -= ReturnEnemyToPool;
        health.onDeath -= lootHandler.HandleSoulGain;
        movement.onReachedPath -= RemoveFromLists;

        CheckpointLoader.I.onLoadCheckpoint -= ReturnEnemyToPool;
    }



}
