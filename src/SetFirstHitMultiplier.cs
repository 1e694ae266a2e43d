/*
 * Tower modifier that sets the projectile handler's first-hit multiplier, defaulting to 1.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Modifier", menuName = "Upgrades/Tower Mod/Set First Hit Multiplier")]
public class SetFirstHitMultiplier : TowerModifier
{
    public float setFirstHitMultiTo = 1;

    public override void HandleTowerMod(MonoBehaviour mono)
    {
        // Assignment replaces any earlier multiplier rather than compounding it.
        mono.GetComponent<ProjectileHandler>().firstHitMulti = setFirstHitMultiTo;
    }
}
