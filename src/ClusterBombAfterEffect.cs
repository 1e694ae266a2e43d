/*
 * When a projectile lands, fires bombsToFire copies of projectilePf from its position toward
 * points spread evenly on a circle around it. The copies inherit its on-hit, after-effect, AoE and
 * VFX setup. They are marked as split, so they never split again.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/After Effect/Cluster Bomb")]
public class ClusterBombAfterEffect : AfterEffectModifier
{
    public Projectile projectilePf;
    public int bombsToFire;
    public float circleRadius;
    public float angleOffset;

    public override void HandleAfterEffect(Projectile proj, Enemy enemy)
    {
        if (proj.hasBeenSplit)
            return;

        // Example: 4 bombs with angleOffset 0 aim at 0, 90, 180 and 270 degrees.
        float fireAngle = 360f / bombsToFire;
        float currentAngle = angleOffset;

        for (int i = 0; i < bombsToFire; i++)
        {
            Projectile newProj = projectilePf.Get<Projectile>(true);
            newProj.hasBeenSplit = true;
            newProj.transform.position = proj.transform.position;

            SetProjectile(newProj, proj);
            Vector3 destination = GetProjectileDestination(proj, currentAngle);
            newProj.FireAt(destination, null, false);

            currentAngle += fireAngle;
        }
    }

    Vector3 GetProjectileDestination(Projectile proj, float angle)
    {
        // Sine drives x and cosine drives z, so angle 0 points along +z; degrees are converted to
        // radians first.
        float x = proj.transform.position.x + Mathf.Sin((angle * Mathf.PI) / 180) * circleRadius;
        float z = proj.transform.position.z + Mathf.Cos((angle * Mathf.PI) / 180) * circleRadius;
        float y = proj.transform.position.y;
        // Destinations below ground level are raised to y = 0.
        if(y < 0)
        {
            y = 0;
        }
        return new Vector3(x, y, z);
    }

    void SetProjectile(Projectile newProj, Projectile proj)
    {
        // Copies fly at half the parent's speed and get one bounce, no pierce and no
        // enemy-collision trigger.
        newProj.movement.speed = proj.movement.speed / 2;
        newProj.onHitHandler = proj.onHitHandler;
        newProj.applyOnHits = true;
        newProj.afterEffectGroup = proj.afterEffectGroup;
        newProj.isAoe = proj.isAoe;
        newProj.aoeRadius = proj.aoeRadius;
        newProj.aoeGroup = proj.aoeGroup;
        newProj.aoeIsConditional = false;
        newProj.vfxHandler = proj.vfxHandler;

        newProj.collisionScript.bouncesLeft = 1;
        newProj.collisionScript.isPierce = false;
        newProj.collisionScript.triggersOnEnemyCollision = false;
    }
}
