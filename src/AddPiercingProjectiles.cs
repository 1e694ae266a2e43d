/*
 * Raises the tower's piercing projectile count by projToAdd and sets its spread angle. A tower
 * without a PiercingProjectileHandler is left unchanged, with no error.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Add Piercing projectiles")]
public class AddPiercingProjectiles : TowerModifier
{
    public int projToAdd;
    public float angleOffset = 30f;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        PiercingProjectileHandler handler = mono.GetComponent<PiercingProjectileHandler>();
        if (handler == null)
            return;
        handler.projectileCount += projToAdd;
        // The angle is overwritten, not added, so the last mod applied decides it.
        handler.angleOffset = angleOffset;
    }
}
