/*
 * Applies a mushroom upgrade. When the upgrade is a MushroomModelUpgrade, its trap, generator and
 * spore changes run first, and then the base handler applies the shared changes. The material step
 * is overridden so the body, hat, clothing and weapon arrays go to their own renderer groups
 * instead of the single base renderer. Trap effect and material changes are written both to the
 * existing traps and to fields on the trap handler itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class MushroomModelUpgradeHandler : ModelUpgradeHandler
{
    [Header("Mushroom Skins")]
    public List<SkinnedMeshRenderer> bodySmrs;
    public List<SkinnedMeshRenderer> hatSmrs;
    public List<SkinnedMeshRenderer> clothingSmrs;
    public SkinnedMeshRenderer bowSmr;
    public MeshRenderer staffSmr;

    [Header("Trap")]
    public MushroomTrapHandler trapHandler;
    public TrapGeneratorAnimator genAnimator;

    public override void ApplyModelUpgrade(ModelUpgrade upgrade)
    {
        MushroomModelUpgrade mushUpgrade = upgrade as MushroomModelUpgrade;
        if(mushUpgrade != null){
            if (mushUpgrade.changeTrapMaterial){
                HandleTrapMaterialChange(mushUpgrade);
            }

            if (mushUpgrade.changeTrapExp){
                HandleTrapExplosionChange(mushUpgrade);
            }

            if (mushUpgrade.changeTrapGenVfx){
                HandleTrapGenChange(mushUpgrade);
            }

            if (mushUpgrade.changeSporeProj){
                HandleSporeProjChange(mushUpgrade);
            }
        }

        // The base call comes after the mushroom-specific steps, and its material step reaches the
        // override below.
        base.ApplyModelUpgrade(upgrade);
    }

    void HandleTrapGenChange(MushroomModelUpgrade mush){
        genAnimator.generationVfx = mush.newGenVfx;
        genAnimator.handVfx = mush.newGenHandVfx;
    }

    void HandleTrapExplosionChange(MushroomModelUpgrade mush){
        // Every existing trap's damager gets both the trigger effect and the hit effect.
        for(int i = 0; i < trapHandler.traps.Count; i++){
            trapHandler.traps[i].damager.triggerVfx = mush.newTrapExp;
            trapHandler.traps[i].damager.hitVfx = mush.newTrapHit;
        }

        trapHandler.newTrapExp = mush.newTrapExp;
        trapHandler.newTrapHit = mush.newTrapHit;
    }

    void HandleTrapMaterialChange(MushroomModelUpgrade mush){
        for(int i = 0; i < trapHandler.traps.Count; i++){
            // GetComponentInChildren also checks the trap object itself, so each trap's first
            // MeshRenderer gets the trap materials.
            trapHandler.traps[i].GetComponentInChildren<MeshRenderer>().materials = mush.trapMats;
        }

        trapHandler.newTrapMat = mush.trapMats;
    }

    protected override void HandleMaterialChange(ModelUpgrade upgrade)
    {
        // The cast result is used directly, so this override requires a MushroomModelUpgrade
        // whenever changeMaterial is set.
        MushroomModelUpgrade mush = upgrade as MushroomModelUpgrade;

        ChangeMats(bodySmrs, mush.bodyMats);
        ChangeMats(hatSmrs, mush.hatMats);
        ChangeMats(clothingSmrs, mush.clothingMats);
        // The bow and the staff share the same weapon materials array.
        bowSmr.materials = mush.wepMats;
        staffSmr.materials = mush.wepMats;
    }

    /// <summary>
    /// Every renderer in the list gets the same array; an empty list changes nothing.
    /// </summary>
    void ChangeMats(List<SkinnedMeshRenderer> renList, Material[] mats){
        for(int i = 0; i < renList.Count; i++){
            renList[i].materials = mats;
        }
    }

    void HandleSporeProjChange(MushroomModelUpgrade mush){
        trapHandler.sporeProjPf = mush.newSporeProj;
    }

}
