/*
 * Adds modifySpeedBy to projSpeed on the spirit's projectile handler, falling back to a piercing
 * handler when no plain one is found; for example, 10 plus 2.5 gives 12.5.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Other/Modify Proj Speed")]
public class ModifyProjSpeed : TowerModifier
{
    public float modifySpeedBy;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        ProjectileHandler projHandler = mono.GetComponent<ProjectileHandler>();
        if (projHandler == null)
            projHandler = mono.GetComponent<PiercingProjectileHandler>();

        if (projHandler == null)
            Debug.LogError("Error: No proj Handler found!");

        projHandler.projSpeed += modifySpeedBy;
    }
}
