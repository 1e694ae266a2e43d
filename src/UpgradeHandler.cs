/*
 * Per-tower hub that owns a private copy of the tower's upgrade tree and sends each modifier to
 * the component group that handles its kind. Awake copies the tree and points each copied upgrade
 * back at this handler. In non-debug builds it then seals fourth-tier upgrades from saved
 * progress, and finally it applies the tree's initial modifiers. ApplyModifier and RemoveModifier
 * choose a group by the modifier's runtime type and then raise onModifierChange so that listeners
 * can recalculate. Tower modifiers act on the tower directly and are kept in towerModifiers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UpgradeHandler : MonoBehaviour, IUpgradeHandler
{
    /// <summary>
    /// Holds the tower modifiers applied through ApplyModifier; for unique modifiers these are the
    /// per-tower copies, not the assets.
    /// </summary>
    [HideInInspector] public List<TowerModifier> towerModifiers = new List<TowerModifier>();
    public float upgradeCostMulti = 1;
    public Resource resourceType;
    public UpgradeTree tree;
    public HexTile myTile;

    // Inspector Refs

    [Header("Mod Groups")]  
    public OnHitGroup onHitGroup;
    /// <summary>
    /// Every group except projectileHandler is null-checked before a modifier is sent to it, so a
    /// tower can leave the groups it does not use unassigned.
    /// </summary>
    public DamageGroup damageGroup;
    public RangeGroup rangeGroup;
    public AttackSpeedGroup attackSpeedGroup;
    public TargetingHandler targetingHandler;
    public AoEGroup aoeGroup;
    public AfterEffectGroup afterEffectGroup;
    public SupportGroup supportGroup;
    public ArmorPenGroup armorPenGroup;
    public ProjectileHandler projectileHandler;

    [Header("Other")]
    public TowerAudio towerAudio;
    public TowerDamageTracker damageTracker;
    /// <summary>
    /// Optional; when it is set, prefab modifiers are also instantiated under each clone.
    /// </summary>
    public SpiritCloneHandler cloneHandler;

    [Header("Model Upgrades")]
    public ModelUpgradeHandler modelUpgrader;

    /// <summary>
    /// Initial modifiers go through ApplyModifier like any other modifier, so each one is routed in
    /// the same way and raises onModifierChange.
    /// </summary>
    void Awake()
    {
        CreateCopyOfTree();
        for (int i = 0; i < tree.initialModifiers.Count; i++)
            ApplyModifier(tree.initialModifiers[i]);

    }
    private void Start()
    {
        // myTile is set only here, so code that runs during Awake, including the initial
        // modifiers, cannot rely on it.
        myTile = GetComponentInParent<HexTile>();
    }

    /// <summary>
    /// Raised at the end of ApplyModifier and RemoveModifier; branches that return early because a
    /// group is missing skip it.
    /// </summary>
    public event Action onModifierChange;

    public virtual void ApplyModifier(Modifier mod)
    {
        // Unique modifiers are copied first, so every later step, including initialization and
        // storage in towerModifiers, works on this tower's own instance.
        if (mod is IUniqueModifier)
            mod = Instantiate(mod);

        // Initialization runs before routing, so an initialized modifier already holds its
        // references when its group adds it.
        if (mod is IInitializedMod modWithInit)
            modWithInit.InitializeMod(this);

        // Branches are tested in order and only the first match runs. For most kinds a null group
        // makes the test fail, so the modifier falls through to later branches and, if none match,
        // to the warning. A null damageGroup instead returns at once without raising
        // onModifierChange.
        if (mod is DamageModifier || mod is DamageMultiplier || mod is ReducedDamageMultiplier)
        {
            if (damageGroup == null) return;
            damageGroup.AddModifier(mod);
        }
        else if (mod is RangeModifier && rangeGroup != null)
        {
            rangeGroup.AddModifier(mod);

            // Redraws the range highlight when the upgrade panel is open on this tower, so the new
            // range shows at once.
            if (UpgradePanel.I.panel.gameObject.activeSelf
                && UpgradePanel.I.selectedBuilding != null
                && UpgradePanel.I.selectedBuilding.upgradeHandler == this)
            {
                RangeHighlighter.I.ClearRange();
                RangeHighlighter.I.HighlightRange(GetComponentInParent<HexTile>(), GetComponentInParent<BuildingTile>());
            }
        }
        else if (mod is AttackSpeedModifier && attackSpeedGroup != null)
        {
            attackSpeedGroup.AddModifier(mod);
        }
        else if (mod is AoeModifier && aoeGroup != null)
        {
            aoeGroup.AddModifier(mod);
        }
        else if (mod is AfterEffectModifier && afterEffectGroup != null)
        {
            afterEffectGroup.AddModifier(mod);
        }
        else if (mod is OnHitModifier && onHitGroup != null)
        {
            onHitGroup.AddModifier(mod);
        }
        else if (mod is TargetingModifier && targetingHandler != null)
        {
            targetingHandler.AddModifier(mod);
        }
        else if (mod is SupportModifier && supportGroup != null)
        {
            supportGroup.AddModifier(mod);
        }
        else if (mod is ArmorPenModifier && armorPenGroup != null)
        {
            armorPenGroup.AddModifier(mod);
        }
        else if (mod is InstantiateAPrefab instanceMod)
        {
            // One copy goes under this tower and one goes under each clone's "Clone Tower Modules"
            // child.
            Instantiate(instanceMod.prefab, transform);
            if (cloneHandler != null)
                for (int i = 0; i < cloneHandler.clones.Count; i++)
                {
                    Instantiate(instanceMod.prefab, cloneHandler.clones[i].transform.Find("Clone Tower Modules"));
                }
        }
        else if (mod is ProjectileModifier projMod)
        {
            projectileHandler.AddProjectileMod(projMod);
        }
        else if (mod is TowerModifier towerMod)
        {
            // Receives this handler as its MonoBehaviour, so the tower modifiers here look up
            // their components starting from this object.
            towerMod.HandleTowerMod(this);
            towerModifiers.Add(towerMod);
        }
        else
        {
            Debug.LogWarning($"No suitable mod group found for mod {mod}");
        }

        onModifierChange?.Invoke();
    }

    public virtual void RemoveModifier(Modifier mod)
    {
        // Mirrors ApplyModifier, but every missing group returns at once without raising
        // onModifierChange, and the TowerModifier branch comes before the ArmorPen branch.
        // Projectile and prefab modifiers have no branch of their own here.
        if (mod is DamageModifier || mod is DamageMultiplier || mod is ReducedDamageMultiplier) 
        {
            if (damageGroup == null) return;
            damageGroup.RemoveModifier(mod);
        }
        else if (mod is RangeModifier)
        {
            if (rangeGroup == null) return;
            rangeGroup.RemoveModifier(mod);
        }
        else if (mod is AttackSpeedModifier)
        {
            if (attackSpeedGroup == null) return;
            attackSpeedGroup.RemoveModifier(mod);
        }
        else if (mod is AoeModifier)
        {
            if (aoeGroup == null) return;
            aoeGroup.RemoveModifier(mod);
        }
        else if (mod is AfterEffectModifier)
        {
            if (afterEffectGroup == null) return;
            afterEffectGroup.RemoveModifier(mod);
        }
        else if (mod is OnHitModifier)
        {
            if (onHitGroup == null) return;
            onHitGroup.RemoveModifier(mod);
        }
        else if (mod is TargetingModifier)
        {
            if (targetingHandler == null) return;
            targetingHandler.RemoveModifier(mod);
        }
        else if (mod is SupportModifier)
        {
            if (supportGroup == null) return;
            supportGroup.RemoveModifier(mod);
        }
        else if ( mod is TowerModifier towerMod && towerModifiers.Contains(towerMod))
        {
            if (mod is IRemoveableTowerMod removeableMod)
            {
                removeableMod.RemoveModifier(this);
            }
            else Debug.LogError("Error: Mod was not marked as removeable!");
            towerModifiers.Remove(towerMod);
        }
        else if (mod is ArmorPenModifier && armorPenGroup != null)
        {
            armorPenGroup.RemoveModifier(mod);
        }
        else
        {
            Debug.LogError($"No suitable mod group found for mod {mod}");
        }

        onModifierChange?.Invoke();
    }

    public void RemoveTowerMods()
    {
        // Calls RemoveModifier on each removable tower modifier but leaves towerModifiers itself
        // unchanged and raises no onModifierChange.
        for (int i = 0; i < towerModifiers.Count; i++)
        {
            if (towerModifiers[i] is IRemoveableTowerMod removeableMod)
            {
                removeableMod.RemoveModifier(this);
            }
        }
    }

    /// <summary>
    /// This will create a copy of every tier, as well as every upgrade - This will
    /// prevent dirty data from being applied!
    /// </summary>
    private void CreateCopyOfTree()
    {
        // Replaces the inspector reference with a copy, so changes to the tree do not alter the
        // shared asset.
        tree = Instantiate(tree);
        for (int i = 0; i < tree.upgradeTiers.Count; i++)
        {
            // Each main tier is replaced by a recursive copy. Because CopyTier follows nextTier
            // links, a tier reached from two upgrades gets a separate copy on each path.
            tree.upgradeTiers[i] = CopyTier(tree.upgradeTiers[i]);
        }

        SealUpgrades();
    }
    /// <summary>
    /// This will create a copy of every UpgradeTier and every upgrade, making sure it points to this
    /// upgrade handler.
    /// </summary>
    /// <returns></returns>
    private UpgradeTier CopyTier(UpgradeTier tier)
    {
        tier = Instantiate(tier);
        for (int i = 0; i < tier.upgrades.Count; i++)
        {
            // Each upgrade in the copied tier is pointed at this handler and at its model
            // upgrader.
            tier.upgrades[i].handler = this;
            tier.upgrades[i].modelUpgradeHandler = modelUpgrader;
            if (tier.upgrades[i].nextTier != null)              //Recursively do this for every upgrade / tier in the tree -
            {
                tier.upgrades[i].nextTier = CopyTier(tier.upgrades[i].nextTier);
            }
        }

        return tier;
    }

    /// <summary>
    /// This will seal t4 upgrades depending on the spiritProg data - This must be called once on 
    /// instantiation of an upgradehandler - as it shouldn't change afterwards.
    /// </summary>
    private void SealUpgrades()
    {
        //Only do this in release mode!
        if(Debug.isDebugBuild)
        {
            // In debug builds nothing is sealed, so each upgrade keeps the isSealed value set in
            // the asset.
            return;
        }

        // Assumes at least three main tiers, with at least three upgrades in the third and a
        // nextTier on each; these lookups run before the spirit progress check.
        UpgradeTier t4LeftTier = tree.upgradeTiers[2].upgrades[0].nextTier;
        UpgradeTier t4MidTier = tree.upgradeTiers[2].upgrades[1].nextTier;
        UpgradeTier t4RightTier = tree.upgradeTiers[2].upgrades[2].nextTier;

        if (tree.mySpiritProgData == null)
        {
            return;
        }

        // Loads the saved progress for this tree's spirit data, and each fourth-tier branch is
        // sealed or unsealed as a whole from its own flag.
        SpiritProgData data = SpiritProgLoader.LoadData(tree.mySpiritProgData);

        SealTier(t4LeftTier, data.t4LeftSealed);
        SealTier(t4MidTier, data.t4MidSealed);
        SealTier(t4RightTier, data.t4RightSealed);

    }

    private void SealTier(UpgradeTier tier, bool isSealed)
    {
        for (int i = 0; i < tier.upgrades.Count; i++)
            tier.upgrades[i].isSealed = isSealed;
    }
}
