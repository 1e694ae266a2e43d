/*
 * Applies a gatling model upgrade. The shared base changes run first. Then, when the upgrade is a
 * GatlingModelUpgrade, its flags choose whether to swap the max-speed effect object, mark the VFX
 * handler with an element, and hand a new muzzle prefab to the muzzle player.
 */
using UnityEngine;

public class GatlingModelUpgradeHandler : ModelUpgradeHandler{
    public GatlingVfxHandler gatVfxHandler;
    public GatlingMuzzlePlayer muzzlePlayer;

    public override void ApplyModelUpgrade(ModelUpgrade upgrade)
    {
        base.ApplyModelUpgrade(upgrade);

        GatlingModelUpgrade gat = upgrade as GatlingModelUpgrade;
        if(gat != null){
            if (gat.changeMaxSpeedVfx){
                HandleMaxSpeedVfxChange(gat);
            }

            if (gat.setMaxHellemental){
                HandleMaxSpeedHellemental(gat);
            }

            if (gat.changeMuzzleFlash){
                HandleMuzzleChange(gat);
            }
        }
    }

    void HandleMaxSpeedVfxChange(GatlingModelUpgrade gatling){
        // The old max-speed object is destroyed and a new one is instantiated under the same
        // parent transform. The animator reference is fetched again because the stored one
        // belonged to the destroyed object.
        Destroy(gatVfxHandler.maxObj);
        gatVfxHandler.maxObj = Instantiate(gatling.newMaxVfx, gatVfxHandler.maxObjTransform);
        gatVfxHandler.maxObjAnimator = gatVfxHandler.maxObj.GetComponent<Animator>();
    }

    void HandleMaxSpeedHellemental(GatlingModelUpgrade gatling){
        gatVfxHandler.setHellemental = true;
        gatVfxHandler.myElement = gatling.element;
    }

    /// <summary>
    /// The muzzle player does the replacement itself; this handler only passes the new prefab
    /// along.
    /// </summary>
    void HandleMuzzleChange(GatlingModelUpgrade gatling){
        muzzlePlayer.ReplaceMuzzle(gatling.newMuzzle);
    }

}
