/*
 * Base for trigger auras: when a collider that carries an EnemyCollider enters or leaves this
 * trigger, its Enemy is passed to the subclass's entry or exit handler, and other colliders are
 * ignored.
 */
using UnityEngine;

public abstract class Aura : MonoBehaviour
{ 
    public float auraSize;

    public void OnTriggerEnter(Collider other)
    {

        if (other.TryGetComponent(out EnemyCollider ec))
        {
            HandleEnemyEntrance(ec.enemy);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.TryGetComponent(out EnemyCollider ec))
        {
            HandleEnemyExit(ec.enemy);
        }
    }

    public abstract void HandleEnemyEntrance(Enemy enemy);
    public abstract void HandleEnemyExit(Enemy enemy);
}
