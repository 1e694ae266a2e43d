/*
 * Applies a laser model upgrade. The shared base changes run first. Then, when the upgrade is a
 * LaserModelUpgrade, each enabled flag triggers one change on the laser VFX controller, the bracer
 * renderer or the spirit clones. The controller's existing beam, ramp list and extra hit object
 * are modified in place, so the order of the checks matters where two of them touch the same
 * object.
 */
using System.Collections;
using UnityEngine;

public class LaserModelUpgradeHandler : ModelUpgradeHandler{
    public LaserVfxController laserVfxController;
    public SkinnedMeshRenderer bracerSmr;
    public SpiritCloneHandler cloneHandler;

    public override void ApplyModelUpgrade(ModelUpgrade upgrade)
    {
        base.ApplyModelUpgrade(upgrade);

        LaserModelUpgrade laser = upgrade as LaserModelUpgrade;
        if(laser != null){
            
            if (laser.changeLaserBeam){
                HandleBeamChange(laser);
            }

            // Removal is checked before addition, so an upgrade that sets both destroys the
            // current extra hit object first and then installs the new one.
            if (laser.removeLaserHit){
                HandleHitRemove(laser);
            }

            if (laser.addLaserHit){
                HandleHitAdd(laser);
            }

            if (laser.changeLaserMuzzle){
                HandleMuzzleChange(laser);
            }

            if (laser.changeBracerMat){
                HandleBracerMat(laser);
            }

            if (laser.addRampVfx){
                AddRampVfx(laser);
            }

            // HandleMaterialChange is the base handler's protected method, which assigns the
            // upgrade's newMaterials to the model's skinned renderer.
            if (laser.changeMaterial){
                HandleMaterialChange(laser);
            }
        }
    }

    IEnumerator DelayedLaserModelUpgrade(LaserModelUpgrade laser){
        yield return null;

        if (laser.changeLaserBeam){
            HandleBeamChange(laser);
        }

        if (laser.removeLaserHit){
            HandleHitRemove(laser);
        }

        if (laser.addLaserHit){
            HandleHitAdd(laser);
        }

        if (laser.changeLaserMuzzle){
            HandleMuzzleChange(laser);
        }

        if (laser.changeBracerMat){
            HandleBracerMat(laser);
        }

        if (laser.addRampVfx){
            AddRampVfx(laser);
        }

        if (laser.changeMaterial){
            HandleMaterialChange(laser);
        }
    }

    /// <summary>
    /// Instantiates the ramp effect under the main laser object, then registers its transform and
    /// each child with the controller. Iterating a Transform visits only its direct children, so
    /// deeper descendants are not added to rampVfxChildren.
    /// </summary>
    void AddRampVfx(LaserModelUpgrade modelUpgrade){
        GameObject rampVfx = Instantiate(modelUpgrade.rampVfx, laserVfxController.mainLaserObj.transform);
        laserVfxController.rampVfxTransform = rampVfx.transform;

        foreach(Transform child in rampVfx.transform){
            laserVfxController.rampVfxChildren.Add(child.gameObject);
        }

    }

    /// <summary>
    /// The new beam is parented to the model root, not the laser object, before ChangeLaserBeam
    /// hands it to the controller.
    /// </summary>
    void HandleBeamChange(LaserModelUpgrade modelUpgrade){
        GameObject newObj = Instantiate(modelUpgrade.newBeamObj, modelGameObject.transform);
        laserVfxController.ChangeLaserBeam(newObj);
    }

    void HandleBracerMat(LaserModelUpgrade modelUpgrade){
        bracerSmr.materials = modelUpgrade.bracerMats;
    }

    /// <summary>
    /// The same hit prefab goes to the main controller and to the first LaserVfxController found
    /// under each clone, so the clones show the same extra hit as the original.
    /// </summary>
    void HandleHitAdd(LaserModelUpgrade modelUpgrade){
        laserVfxController.SetExtraHitObject(modelUpgrade.newHitObj);

        for(int i = 0; i<cloneHandler.clones.Count; i++){
            cloneHandler.clones[i].GetComponentInChildren<LaserVfxController>().SetExtraHitObject(modelUpgrade.newHitObj);
        }
    }
    
    /// <summary>
    /// Destroys the whole game object that holds the controller's current extra hit component.
    /// </summary>
    void HandleHitRemove(LaserModelUpgrade modelUpgrade){
        Destroy(laserVfxController.extraHitObj.gameObject);
    }

    void HandleMuzzleChange(LaserModelUpgrade modelUpgrade){
    }


}
