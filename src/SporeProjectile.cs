/*
 * Pooled spore projectile that flies at a target enemy and reports where it landed to its
 * SporeShooter, then deactivates itself. Touching the targeted, living, spawned enemy reports the
 * enemy's collider center. Reaching the end of its path reports the projectile's own position.
 */
using UnityEngine;



public class SporeProjectile : PooledMonoBehaviour

{

    public SporeShooter shooter;

    public ProjectileMovement movementScript;



    private void Start()

    {

        movementScript.onEndPath += HandleTrigger;

    }



    public void FireAt(Enemy targetEnemy)

    {

        movementScript.SetDestination(targetEnemy, null);

    }



    private void OnTriggerEnter(Collider other)

    {

        var enemyCollider = other.GetComponent<EnemyCollider>();

        // Colliders of other enemies, dead targets or targets not yet spawned are ignored, so the
        // spore keeps flying.
        if (!enemyCollider || enemyCollider.enemy != movementScript.targetEnemy || enemyCollider.enemy.health.isDead || !enemyCollider.enemy.movement.spawned)

        {

            return;

        }



        shooter.HandleCollision(enemyCollider.enemy.colliderModel.center.position);

        gameObject.SetActive(false);

    }



    private void HandleTrigger()

    {

        shooter.HandleCollision(transform.position);

        gameObject.SetActive(false);

    }



    private void OnDestroy()

    {

        movementScript.onEndPath -= HandleTrigger;

    }

}
