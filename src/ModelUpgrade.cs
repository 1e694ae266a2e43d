/*
 * A data asset describing one upgrade to a tower model. Each bool enables a change, and the fields
 * that follow it supply the values. ModelUpgradeHandler reads the flags in a fixed order, and
 * derived assets add tower-specific fields. AuraTransformData pairs an aura prefab with the name
 * of the model attachment point where it spawns.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "New Model Upgrade", menuName = "Model Upgrade/Standard")]
public class ModelUpgrade : ScriptableObject
{
    public bool increaseScale;
    /// <summary>
    /// This value is added to each axis of the current local scale, not multiplied: 0.2 on a scale
    /// of 1 gives 1.2.
    /// </summary>
    public float increaseScaleBy;
    public LeanTweenType scaleTweenType = LeanTweenType.easeOutCirc;
    public float tweenTime = 0.5f;

    [Space]
    public bool changeMaterial;
    public Material[] newMaterials;

    [Space]
    public bool changeProjBase;
    public bool addProjTrail;
    public Projectile newProj;
    /// <summary>
    /// These trails are appended to the existing ones rather than replacing them.
    /// </summary>
    public List<VFX> additionalProjTrails;

    [Space]
    public bool changeHitEffect;
    /// <summary>
    /// addHitEffect appends additionalProjExplosions as extra hits, while changeHitEffect replaces
    /// the main hit with newHitEffect.
    /// </summary>
    public bool addHitEffect;
    public bool setSubHitEffect;
    public VFX newHitEffect;
    public VFX newSubHitEffect;
    public List<VFX> additionalProjExplosions;

    [Space]
    public bool changeProjectileSound;
    public string newProjSound;

    [Space]
    public bool spawnAuras;
    public List<AuraTransformData> auras;

    [Space]
    public bool enableHellementVfx;
    public ElementType myHellement;

    [Space]
    public bool addWaveStartAnimTrigger;
    public bool addWaveEndAnimTrigger;
    public string waveStartTriggerStr;
    public string waveEndTriggerStr;

    [Space]
    public bool addNewSpiritStat;
    public List<SpiritStat> newStats;

}

[System.Serializable]
public class AuraTransformData{
    public GameObject auraObj;
    /// <summary>
    /// Matched against TransformPointers.str by exact string equality; a name that matches nothing
    /// spawns no aura.
    /// </summary>
    public string transformName;
}
