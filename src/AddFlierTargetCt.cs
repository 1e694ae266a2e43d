/*
 * Upgrade asset that adds increaseTargetCtBy to the piercing projectile handler's flierTargetCount
 * each time it is applied, so fliers split into more targets. It logs an error and changes nothing
 * when the tower has no such handler.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Sniper/Add Flier Target Ct")]
public class AddFlierTargetCt : TowerModifier
{
    public int increaseTargetCtBy;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        PiercingProjectileHandler proj = mono.GetComponent<PiercingProjectileHandler>();
        if(proj == null)
        {
            Debug.LogError("Error: No piercing proj handler found");
            return;
        }
        proj.flierTargetCount += increaseTargetCtBy;
    }

}
