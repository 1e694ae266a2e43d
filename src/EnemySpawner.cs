/*
 * Spawns pooled enemies at this spawn point, giving each its own copy of the runner or flier path
 * and a link to the surrounding container; stats are not applied here.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    [SerializeField] Enemy enemyPf;
    public EnemyPath runnerPath;
    public EnemyPath flierPath;

    EnemyContainer myContainer;

    private void Start()
    {
        runnerPath?.SetListener();
        flierPath?.SetPath(true);
        myContainer = GetComponentInParent<EnemyContainer>();
    }

    public Enemy SpawnEnemy(bool isFlier)
    {
        Enemy e = enemyPf.Get<Enemy>();
        e.gameObject.transform.position = transform.position;

        // Copying keeps each enemy's waypoint consumption from altering the shared path; a missing
        // path yields an empty list, so the enemy holds its position.
        if (isFlier)
            e.movement.path = flierPath.pathVector != null ? new List<Vector3>(flierPath.pathVector) : new List<Vector3>();
        else
            e.movement.path = runnerPath.pathVector != null ? new List<Vector3>(runnerPath.pathVector) : new List<Vector3>();

        e.movement.mySpawnContainer = myContainer;

        return e;
    }
}
