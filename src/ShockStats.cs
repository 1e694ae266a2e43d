/*
 * This shock settings asset chains damage from a source enemy to up to bounces enemies within
 * range, drawing a bolt along each link in order.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Shock Stats", menuName = "Shock Stats")]
public class ShockStats : ScriptableObject
{
    public int bounces;
    public float percentDamage;
    public float range;
    public VFX vfx;
    public PooledBolt bolt;
    public void Shock(Enemy sourceEnemy, int sourceDamage)
    {
        // With a percentDamage of 0.3 and a source damage of 50, each target takes 15.
        int d = Mathf.RoundToInt(percentDamage * sourceDamage);

        List<Enemy> enemies = AreaOfEffect.GetEnemiesBounced(sourceEnemy.colliderModel.center.position, bounces, range, sourceEnemy, true);

        // The source never shocks itself, though the first bolt still starts from it.
        enemies.Remove(sourceEnemy);

        vfx.Play(sourceEnemy.colliderModel.center);

        Enemy currentSource = sourceEnemy;
        for (int i = 0; i < enemies.Count; i++)
        {
            bolt.Play(currentSource.colliderModel.center.gameObject, enemies[i].colliderModel.center.gameObject);
            // Moving currentSource forward makes each bolt run from the previous link to the next.
            currentSource = enemies[i];
            enemies[i].health.ShockBy(d);
        }
    }
}
