/*
 * On each kill, damages every enemy within radius of the dead enemy's collider center. It also
 * plays the explosion effect if one is set.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Explode on Kill")]
public class ExplodeOnKill : TowerModifier, IUniqueModifier
{
    public float healthPercentage;
    public float radius;
    /// <summary>
    /// A reused buffer, cleared at the start of each explosion.
    /// </summary>
    List<Enemy> enemiesInRange = new List<Enemy>();
    [SerializeField] private VFX explosionVFX;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        mono.GetComponent<OnHitHandler>().onKill += Explode;
    }
    void Explode(Enemy e)
    {
        enemiesInRange.Clear();
        Vector3 pos = e.colliderModel.center.position;
        AreaOfEffect.GetEnemiesIn(pos, radius, enemiesInRange);
        // Damage is the killed enemy's stats health times healthPercentage, rounded up. For
        // example, 201 × 0.25 = 50.25 gives 51.
        int damage = Mathf.CeilToInt(e.stats.health * healthPercentage);
        for (int i = 0; i < enemiesInRange.Count; i++)
        {
            enemiesInRange[i].health.DamageBy(damage, 0);
        }
        if (explosionVFX != null)
        {
            explosionVFX.Play(pos);
        }
    }
}
