/*
 * Replaces another after-effect with a Gatling explosion spawned at each enemy a projectile hits.
 * InitializeMod must run first, because it stores the OnHitHandler that each explosion damages
 * through. HandleAfterEffect then takes an instance through explosionPf.Get and passes the
 * projectile's position so the explosion can orient itself.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Gatling/Gatling Explosion")]
public class SpawnGatExplosion : AfterEffectModifier, IUniqueModifier, IReplacementAfterEffect, IInitializedMod
{
    public AfterEffectModifier modToReplace;
    public GatlingExplosion explosionPf;

    public AfterEffectModifier ModToReplace => modToReplace;
    private OnHitHandler myOnHitHandler;
    private ProjectileHandler myProjHandler;

    public override void HandleAfterEffect(Projectile proj, Enemy enemy)
    {
        if (enemy == null) return;
        GatlingExplosion explosion = explosionPf.Get<GatlingExplosion>();
        explosion.SpawnAt(enemy, myOnHitHandler, proj.transform.position);
    }

    public void InitializeMod(UpgradeHandler parentUpgradeHandler)
    {
        myOnHitHandler = parentUpgradeHandler.GetComponent<OnHitHandler>();
        myProjHandler = parentUpgradeHandler.GetComponent<ProjectileHandler>();
    }
}
