/*
 * Upgrade asset that stores setLockedPierceTo as the projectile handler's locked bounce value and
 * then calls LockBounceValue. It logs an error if the tower has no handler.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Sniper/Lock Pierce Value")]
public class LockPierceValue : TowerModifier
{
    public int setLockedPierceTo = 1;
    public override void HandleTowerMod(MonoBehaviour mono)
    {
        ProjectileHandler proj = mono.GetComponent<ProjectileHandler>();
        if(proj == null)
        {
            Debug.LogError("Error: No proj handler found");
            return;
        }

        proj.lockedBounceVal = setLockedPierceTo;
        proj.LockBounceValue();
    }
}
