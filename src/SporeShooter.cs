/*
 * Fires pooled spore projectiles from this object's position at an enemy. When one lands, it
 * triggers the owning trap damager at the impact point. SetProjectile links each projectile back
 * here, so its hit reaches HandleCollision.
 */
using UnityEngine;



public class SporeShooter : MonoBehaviour

{

    public TrapDamager damager;



    public void ShootSporeAt(Enemy e)

    {

        // The projectile prefab comes from the damager's trap handler.
        var spore = damager.myTrapHandler.sporeProjPf.Get<SporeProjectile>(true);

        spore.transform.position = transform.position;

        SetProjectile(spore);

        spore.FireAt(e);

    }



    public void HandleCollision(Vector3 pos)

    {

        damager.HandleTriggerAt(pos, true);

    }



    private void SetProjectile(SporeProjectile proj)

    {

        proj.shooter = this;

    }

}
