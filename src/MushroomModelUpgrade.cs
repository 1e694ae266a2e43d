/*
 * A data asset for a mushroom upgrade. It holds per-part material arrays used when the base
 * changeMaterial flag is set, plus flags and replacements for trap materials, trap explosion and
 * hit effects, trap generation effects, and the spore projectile.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Model Upgrade", menuName = "Model Upgrade/Mushroom")]
public class MushroomModelUpgrade : ModelUpgrade
{
    [Space]
    public Material[] bodyMats;
    public Material[] hatMats;
    public Material[] clothingMats;
    public Material[] wepMats;

    [Space]
    public bool changeTrapMaterial;
    public bool changeTrapExp;
    public bool changeTrapGenVfx;
    public bool changeSporeProj;
    public Material[] trapMats;
    public VFX newTrapExp;
    public VFX newTrapHit;
    public VFX newGenVfx;
    public VFX newGenHandVfx;
    public SporeProjectile newSporeProj;
}
