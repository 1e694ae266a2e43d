/*
 * A pooled blast placed at a hit enemy, which damages the other enemies around it in one batch and
 * deactivates itself two seconds later. SpawnAt positions and turns the blast, gathers enemies
 * from each collider point, passes them to the tower's OnHitHandler, then starts the disable
 * timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GatlingExplosion : PooledMonoBehaviour
{
    public List<Transform> colliderTransforms;
    public float colliderRadius;

    private List<Enemy> enemies = new List<Enemy>();
    private List<Enemy> eList = new List<Enemy>();
    private WaitForSeconds waitTime = new WaitForSeconds(2f);

    public void SpawnAt(Enemy sourceEnemy, OnHitHandler onHitHandler, Vector3 projSource)
    {
        transform.position = sourceEnemy.colliderModel.center.position;
        Rotate(projSource);
        List<Enemy> eList = GetEnemies(sourceEnemy);
        DamageEnemies(onHitHandler, eList);
        StartCoroutine(DisableObj());
    }

    private void Rotate(Vector3 sourcePos)
    {
        // The angle is negated so the local +x axis points from the projectile toward the blast.
        // For example, with the source at the origin and the blast at z 5, atan2 gives 90, the
        // rotation is -90, and local +x faces +z.
        float reqAngle = Mathf.Atan2(transform.position.z - sourcePos.z, transform.position.x - sourcePos.x) * Mathf.Rad2Deg;
        reqAngle *= -1;
        transform.rotation = Quaternion.Euler(new Vector3(0, reqAngle, 0));
    }

    private List<Enemy> GetEnemies(Enemy sourceEnemy)
    {
        enemies.Clear();
        for (int i = 0; i < colliderTransforms.Count; i++)
        {
            eList.Clear();
            AreaOfEffect.GetEnemiesIn(colliderTransforms[i].position, colliderRadius, eList, true);
            for (int j = 0; j < eList.Count; j++)
            {
                // Skips the enemy that was hit and any enemy already found by another collider
                // point, so each enemy appears once in the damaged list.
                if (eList[j] == sourceEnemy) continue;
                if (enemies.Contains(eList[j])) continue;
                enemies.Add(eList[j]);
            }
        }
        // The returned list is the reused field, so the next SpawnAt on this instance overwrites
        // it.
        return enemies;
    }

    private void DamageEnemies(OnHitHandler onHitHandler, List<Enemy> enemies)
    {
        onHitHandler.EnemyHit(enemies, 1f, true);
    }

    IEnumerator DisableObj()
    {
        yield return waitTime;
        gameObject.SetActive(false);
    }


}
