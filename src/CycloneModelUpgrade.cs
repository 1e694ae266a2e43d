/*
 * Asset data for a cyclone upgrade: flags for changing the spin and hit effects and the axe
 * material, plus the replacement values that CycloneModelUpgradeHandler reads.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Model Upgrade", menuName = "Model Upgrade/Cyclone")]
public class CycloneModelUpgrade : ModelUpgrade
{
    [Header("Cyclone Settings")]
    public bool changeSpinVfx;
    public bool changeAxeMaterial;

    [Space]
    public VFX newBasicSpin;
    public VFX newEmpoweredSpin;
    public VFX newBasicHit;
    public VFX newEmpoweredHit;

    [Space]
    public Material newAxeMaterial;
}
