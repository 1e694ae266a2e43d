/*
 * Applies a cyclone model upgrade. When the upgrade is a CycloneModelUpgrade, its flags choose
 * whether to replace the spin and hit effects on the cyclone VFX handler and the axe material. The
 * shared base changes run afterwards, so the cyclone-specific edits happen first.
 */
using UnityEngine;

public class CycloneModelUpgradeHandler : ModelUpgradeHandler
{
    public CycloneVfxHandler cycloneVfxHandler;
    public MeshRenderer axeMeshRenderer;

    public override void ApplyModelUpgrade(ModelUpgrade upgrade)
    {
        //check null
        if (upgrade == null) return;

        ////// change spin vfx ///////////
        CycloneModelUpgrade ckloneUpgrade = upgrade as CycloneModelUpgrade;
        // Any other ModelUpgrade type fails the cast and gets only the base changes.
        if(ckloneUpgrade != null){
            if (ckloneUpgrade.changeSpinVfx){
                HandleSpinChange(ckloneUpgrade);
            }

            if (ckloneUpgrade.changeAxeMaterial){
                HandleAxeMaterialChange(ckloneUpgrade);
            }
        }

        base.ApplyModelUpgrade(upgrade);
    }

    /// <summary>
    /// Each of the four effects is replaced only when the upgrade supplies one. A null entry keeps
    /// the current effect, so an upgrade can swap just the basic spin and keep the existing hit
    /// effects.
    /// </summary>
    void HandleSpinChange(CycloneModelUpgrade upgrade){
        if (upgrade.newBasicSpin != null){
            cycloneVfxHandler.spinVfx = upgrade.newBasicSpin;
        }
        if (upgrade.newEmpoweredSpin != null){
            cycloneVfxHandler.empoweredVfx = upgrade.newEmpoweredSpin;
        }
        if(upgrade.newBasicHit != null){
            cycloneVfxHandler.hitVfx = upgrade.newBasicHit;
        }
        if (upgrade.newEmpoweredHit != null){
            cycloneVfxHandler.hitEmpoweredVfx = upgrade.newEmpoweredHit;
        }
    }

    /// <summary>
    /// Setting the material property replaces only the renderer's first material slot.
    /// </summary>
    void HandleAxeMaterialChange(CycloneModelUpgrade upgrade){
        axeMeshRenderer.material = upgrade.newAxeMaterial;
    }
}
