/*
 * Decides what a projectile does when it hits enemies. Each valid hit spends bounces and raises
 * onCollide. It then either ends the projectile through its disabler or redirects it to the
 * nearest enemy not yet hit. Pierce projectiles keep flying through ground enemies instead of
 * redirecting.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProjectileCollision : MonoBehaviour
{
    public delegate void EnemyCollisionEvent(Enemy e);

    public bool isTriggered;
    public bool triggersOnEnemyCollision = true;
    public bool bounceFromDead = true;

    public int bouncesLeft;
    public int shocksLeft;
    public int flierExtraBounceReduction;
    public bool isPierce;

    private ProjectileDisabler disabler;
    private ProjectileMovement movementScript;

    /// <summary>
    /// Enemies already hit during this flight, left out of bounce searches; the list is cleared on
    /// enable so a reused projectile starts fresh.
    /// </summary>
    private List<Enemy> enemiesBouncedFrom = new List<Enemy>();

    public bool targetIsPrimary;

    public EnemyCollisionEvent onCollide;


    // Start is called before the first frame update
    void Start()
    {
        movementScript = GetComponent<ProjectileMovement>();
        disabler = GetComponent<ProjectileDisabler>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (isTriggered || movementScript == null ||
            !movementScript.projectileIsActive || !triggersOnEnemyCollision)
            return;

        var enemyCollider = other.GetComponent<EnemyCollider>();
        // Ignores non-enemy colliders and dead or unspawned enemies; with targetIsPrimary, it also
        // ignores any enemy but the movement target.
        if (enemyCollider == null || (targetIsPrimary && enemyCollider.enemy != movementScript.targetEnemy)
                                  || enemyCollider.enemy.health.isDead || !enemyCollider.enemy.movement.spawned)
            return;


        HandleCollision(enemyCollider);
    }

    private void BounceToNewEnemy(Enemy bouncedFrom)
    {
        Enemy nextTarget =
            AreaOfEffect.GetClosestEnemy(transform.position, 20, enemiesBouncedFrom, true, true, bouncedFrom.stats.isFlier);

        if (nextTarget == null)
        {
            disabler.ReturnToPool();
            return;
        }

        // When the projectile already sits inside the new target's collider, no new trigger-enter
        // would occur, so the hit is handled directly.
        if (nextTarget.colliderModel.myCollider.bounds.Contains(transform.position))
            HandleCollision(nextTarget.colliderModel);
        else
            movementScript.SetDestination(nextTarget);
    }

    private void HandleCollision(EnemyCollider enemyCollider)
    {
        bouncesLeft--;
        // Fliers cost extra bounces. With 3 bounces and flierExtraBounceReduction 1, a flier hit
        // leaves 1, so the projectile still bounces; a second flier hit leaves -1 and ends it.
        if (enemyCollider.enemy.stats.isFlier)
            for (int i = 0; i < flierExtraBounceReduction; i++)
                bouncesLeft--;

        if (bouncesLeft < 1)
        {

            isTriggered = true;
            onCollide?.Invoke(enemyCollider.enemy);
            disabler.ReturnToPool();
            return;
        }

        onCollide?.Invoke(enemyCollider.enemy);
        enemiesBouncedFrom.Add(enemyCollider.enemy);

        // Non-pierce projectiles always retarget, while pierce projectiles retarget only after
        // hitting a flier.
        if (!isPierce || enemyCollider.enemy.stats.isFlier)
        {
            BounceToNewEnemy(enemyCollider.enemy);
        }
    }

    public void BounceFromDead()
    {
        // Spends a bounce without raising onCollide, then searches for a new unhit target with
        // different search flags.
        bouncesLeft--;
        if (bouncesLeft < 1)
        {
            isTriggered = true;
            disabler.ReturnToPool();
            return;
        }

        Enemy nextTarget =
            AreaOfEffect.GetClosestEnemy(transform.position, 20, enemiesBouncedFrom, true, false, false);

        if (nextTarget == null)
        {
            disabler.ReturnToPool();
            return;
        }

        movementScript.SetDestination(nextTarget);
    }

    private void OnEnable()
    {
        enemiesBouncedFrom.Clear();
    }

}
