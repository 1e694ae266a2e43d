/*
 * Applies a ModelUpgrade asset to one tower model by running each enabled change in a fixed order:
 * scale tween, material swap, projectile changes, attack sound, hit effect, auras, element
 * effects, animation triggers and new stats. Each change writes into a component referenced by the
 * serialized fields, so the effect shows through those components. Derived handlers override
 * ApplyModelUpgrade to add tower-specific steps before or after the base call, and they may
 * override HandleMaterialChange. Trails, extra hit effects and auras are appended or spawned, so
 * applying the same upgrade twice adds them twice.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModelUpgradeHandler : MonoBehaviour
{
    [SerializeField] public GameObject modelGameObject;
    [SerializeField] public SkinnedMeshRenderer meshRenderer;

    [SerializeField] public ProjectileHandler projectileHandler;
    [SerializeField] public TowerAudio towerAudio;
    [SerializeField] public ProjVfxSetter projVfxSetter;
    [SerializeField] public TowerVfxHandler vfxHandler;
    [SerializeField] public AttackAnimator atkAnimator;
    [SerializeField] public SpiritStatHandler statHandler;

    [SerializeField] public List<TransformPointers> tPointers;

    public List<HellementVfxHandler> hellementVfxHandlers;

    public virtual void ApplyModelUpgrade(ModelUpgrade upgrade){
        if(upgrade == null){
            return;
        }

        ///////////  scaling  ///////////
        if (upgrade.increaseScale){
            // A null upgrade has already returned above, so every handler below can read the
            // upgrade's fields directly.
            HandleScaleIncrease(upgrade);
        }

        /////////// material change ///////////
        if (upgrade.changeMaterial){
            HandleMaterialChange(upgrade);
        }


        /////////// projectile changes ///////////
        HandleProjectileChange(upgrade);

        /////////// projectile sound change  /////////
        if (upgrade.changeProjectileSound){
            HandleProjectileSoundChange(upgrade);
        }


        /////////// hit effect change  ///////////
        if (upgrade.changeHitEffect){
            HandleHitEffectChange(upgrade);
        }



        /////////// spawn auras on transforms  ///////////
        if (upgrade.spawnAuras)
        {
            HandleNewAuras(upgrade);
        }



        /////////// hellement visual decals  ///////////
        if (upgrade.enableHellementVfx){
            HandleHellementEnable(upgrade);
        }


        /////////// anim controller  ///////////
        if (upgrade.addWaveStartAnimTrigger || upgrade.addWaveEndAnimTrigger){
            // This runs when either trigger flag is set; HandleAnimationAdditions checks each flag
            // again separately.
            HandleAnimationAdditions(upgrade);
        }


        ///////////  add new spirit stat  ///////////
        if (upgrade.addNewSpiritStat){
            HandleNewSpiritStat(upgrade);
        }
    }

    #region upgrade handlers
    /// <summary>
    /// The target is computed once from the current local scale; for example, (1,1,1) with
    /// increaseScaleBy 0.25 tweens to (1.25,1.25,1.25) over tweenTime using scaleTweenType.
    /// </summary>
    void HandleScaleIncrease(ModelUpgrade upgrade){
        Transform modelTransform = modelGameObject.transform;
        Vector3 amtToIncreaseScaleBy = new Vector3(upgrade.increaseScaleBy, upgrade.increaseScaleBy, upgrade.increaseScaleBy);
        Vector3 endScale = modelTransform.localScale + amtToIncreaseScaleBy;

        LeanTween.scale(modelGameObject, endScale, upgrade.tweenTime).setEase(upgrade.scaleTweenType);
    }

    /// <summary>
    /// The whole materials array is replaced, so the array's length decides how many material slots
    /// the renderer uses.
    /// </summary>
    protected virtual void HandleMaterialChange(ModelUpgrade upgrade){
        //don't need to check for "changeMat" bool, because its already checked in the pre method
        meshRenderer.materials = upgrade.newMaterials;
    }

    /// <summary>
    /// Unlike the other steps, this is called without a flag check: each sub-change tests its own
    /// flag. A tower without a ProjectileHandler skips all of them, including the trail, extra hit
    /// and sub-hit changes.
    /// </summary>
    void HandleProjectileChange(ModelUpgrade upgrade){
        if(projectileHandler == null){
            return;
        }

        //// check if project base is changed ////
        if (upgrade.changeProjBase){
            projectileHandler.projectilePf = upgrade.newProj;
        }

        //// check if the base trail is changed //// 
        if (upgrade.addProjTrail){
            // Each trail is added to the setter's list, so trails from earlier upgrades remain.
            for (int i = 0; i < upgrade.additionalProjTrails.Count; i++){
                projVfxSetter.trails.Add(upgrade.additionalProjTrails[i]);
            }
        }

        //// check if the main projectile hit effect should be changed ////
        if (upgrade.addHitEffect){
            for(int i = 0; i < upgrade.additionalProjExplosions.Count; i++){
                vfxHandler.bonusHits.Add(upgrade.additionalProjExplosions[i]);
            }
        }

        // The sub-hit effect is replaced outright, not appended.
        if (upgrade.setSubHitEffect){
            vfxHandler.aoeSubVfx = upgrade.newSubHitEffect;
        }
    }

    void HandleProjectileSoundChange(ModelUpgrade upgrade){

        // A tower without TowerAudio ignores the sound change.
        if(towerAudio == null){
            return;
        }

        towerAudio.attackGroupName = upgrade.newProjSound;

    }

    void HandleHitEffectChange(ModelUpgrade upgrade){
        vfxHandler.hitVfx = upgrade.newHitEffect;
    }

    /// <summary>
    /// For each aura, the first pointer whose str equals the aura's transformName gets an instance
    /// parented to it. The break stops duplicate spawns when several pointers share a name, and
    /// auras with no matching pointer are skipped.
    /// </summary>
    void HandleNewAuras(ModelUpgrade upgrade) {
        //loop through auras
        for(int auraPointer = 0; auraPointer < upgrade.auras.Count; auraPointer++){
            //loop through pointers
            for(int tPointer = 0; tPointer < tPointers.Count; tPointer++){
                if(tPointers[tPointer].str == upgrade.auras[auraPointer].transformName){
                    GameObject aura = Instantiate(upgrade.auras[auraPointer].auraObj, tPointers[tPointer].t);
                    // Zeroing the local position puts the aura exactly on the pointer, whatever
                    // offset the prefab was saved with.
                    aura.transform.localPosition = Vector3.zero;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Every registered handler gets the same element, with its enable argument set to true.
    /// </summary>
    void HandleHellementEnable(ModelUpgrade upgrade){
        for(int i = 0; i < hellementVfxHandlers.Count; i++){
            hellementVfxHandlers[i].SetEffect(upgrade.myHellement, true);
        }
    }

    void HandleAnimationAdditions(ModelUpgrade upgrade){
        if(upgrade.addWaveStartAnimTrigger){
            atkAnimator.AddWaveStartTrigger(upgrade.waveStartTriggerStr);
        }
        if (upgrade.addWaveEndAnimTrigger){
            atkAnimator.AddWaveEndTrigger(upgrade.waveEndTriggerStr);
        }
    }

    /// <summary>
    /// Each listed stat is passed to the stat handler one at a time, in list order.
    /// </summary>
    void HandleNewSpiritStat(ModelUpgrade upgrade){
        for(int i = 0; i < upgrade.newStats.Count; i++){
            statHandler.AddNewStat(upgrade.newStats[i]);
        }
    }
    #endregion

    /// <summary>
    /// A named attachment point on the model; str is the key that aura placement looks up.
    /// </summary>
    [System.Serializable]
    public class TransformPointers{
        public Transform t;
        public string str;
    }

}
