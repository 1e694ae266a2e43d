/*
 * Singleton lookup from physics colliders to their enemy models; a second instance destroys its
 * own GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyColliderManager : MonoBehaviour
{
    public static EnemyColliderManager I;

    private void Awake()
    {
        if(I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
    }

    public Dictionary<Collider, EnemyCollider> enemyColDict = new Dictionary<Collider, EnemyCollider>();

    public void AddCollider(EnemyCollider e, Collider col)
    {
        // Dictionary.Add throws if the same collider is registered twice.
        enemyColDict.Add(col, e);
    }

    public EnemyCollider GetCollider(Collider col)
    {
        // Unregistered colliders return null.
        enemyColDict.TryGetValue(col, out EnemyCollider e);
        return e;
    }
}
