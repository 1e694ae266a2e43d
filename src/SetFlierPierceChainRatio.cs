/*
 * Upgrade asset that copies flierExtraBounceReduction onto the tower's projectile handler,
 * replacing any earlier value rather than adding to it. It logs an error when there is no handler.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Sniper/Set Flier Pierce Chain Ratio")]
public class SetFlierPierceChainRatio : TowerModifier
{
    public int flierExtraBounceReduction;
    public override void HandleTowerMod(MonoBehaviour mono)
    {
        ProjectileHandler proj = mono.GetComponent<ProjectileHandler>();
        if (proj == null)
        {
            Debug.LogError("Error: No proj handler found");
            return;
        }
        proj.flierExtraBounceReduction = flierExtraBounceReduction;
    }
}
