/*
 * Gives the geyser traits from nearby towers. It keeps a list of upgrade handlers that are in
 * GeyserManager's spirit dictionary and whose tile lies at Distance 2, and rebuilds that list
 * whenever the dictionary changes. For each listed handler it merges that tower's damage group
 * into its own and listens for its modifier changes. Each change reruns four checks: flier
 * targeting picks the high or low projectile, fire tiles enable the flamethrower, lightning tiles
 * add a tiered effect, and wind tiles add a debuff. SetStatus shows or hides the model and toggles
 * attacking.
 */
using System.Collections.Generic;
using UnityEngine;

public class VolcanicGeyser : MonoBehaviour
{
    public bool isActive;
    public HexTile myTile;
    public GameObject modelObj;
    public CombinedDamageGroup damageGroup;
    public ArtilleryAnimator artyAnimator;
    public ProjectileHandler projHandler;
    public Projectile lowProj;
    public Projectile highProj;
    public AlwaysAttackHandler attackHandler;

    public AttackAllInCollider flamethrowerAttacker;
    public ParticleSystem flameThrowerPs;

    public AfterEffectGroup afterEffectGroup;
    public OnHitHandler onHitHandler;
    public AoEGroup aoeGroup;
    public List<LightningExplosion> baseLightningMods;
    List<LightningExplosion> lightningMods = new List<LightningExplosion>();

    public ApplyDebuff windDebuff;

    List<UpgradeHandler> adjacentUpgradeHandlers = new List<UpgradeHandler>();

    void Start()
    {
        SetupWindMods();
        // Both setups have to run before SetUpgradeHandlers, because AddHandler starts the checks
        // that use windDebuff and lightningMods.
        SetupLightningMods();

        SetUpgradeHandlers();
        GeyserManager.I.onSpiritDictChange += SetUpgradeHandlers;
    }
    public void SetUpgradeHandlers()
    {
        //remove handlers that are not on tiles with spirit buffs
        for (int i = 0; i < adjacentUpgradeHandlers.Count; i++)
        {
            if (!GeyserManager.I.spiritDict.ContainsKey(adjacentUpgradeHandlers[i]))
            {
                // The post-decrement passes the current handler and steps the index back, so the
                // element shifted into slot i is not skipped.
                RemoveHandler(adjacentUpgradeHandlers[i--]);
            }
        }

        //add missing handlers
        foreach (var entry in GeyserManager.I.spiritDict)
        {
            // Only handlers whose tile is at Distance 2 are added. AddHandler ignores any already
            // listed.
            if(HexGrid.inst.Distance(entry.Value, myTile) == 2)
            {
                AddHandler(entry.Key);
            }
        }
    }
    private void AddHandler(UpgradeHandler handler)
    {
        // Prevents a second subscription and a second merge of the same damage group when the
        // dictionary changes again.
        if (adjacentUpgradeHandlers.Contains(handler))
        {
            return;
        }
        
        adjacentUpgradeHandlers.Add(handler);
        handler.onModifierChange += CheckConditionalUpgrades;
        damageGroup.AddGroup(handler.damageGroup);
        CheckConditionalUpgrades();
    }
    private void RemoveHandler(UpgradeHandler handler)
    {
        adjacentUpgradeHandlers.Remove(handler);
        handler.onModifierChange -= CheckConditionalUpgrades;
        damageGroup.RemoveGroup(handler.damageGroup);
        CheckConditionalUpgrades();
    }

    private void CheckFlierTargeting()
    {
        for (int i = 0; i < adjacentUpgradeHandlers.Count; i++)
        {
            if (adjacentUpgradeHandlers[i].targetingHandler.canTargetFliers)
            {
                // One neighbour that can target fliers is enough for the high projectile.
                projHandler.projectilePf = highProj;
                return;
            }
        }
        projHandler.projectilePf = lowProj;
    }
    private void CheckForFire()
    {
        bool isFiery = false;
        for (int i = 0; i < adjacentUpgradeHandlers.Count; i++)
        {
            if (adjacentUpgradeHandlers[i].myTile.terrainData.isElemental
                && adjacentUpgradeHandlers[i].myTile.terrainData.elementType == ElementType.Fire)
            {
                isFiery = true;
                break;
            }
        }
        
        flamethrowerAttacker.isActive = isFiery;
        if(isFiery)
        {
            flameThrowerPs.Play();
        }
        else
        {
            flameThrowerPs.Stop();
        }
    }
    private void CheckForLightning()
    {
        // Every tier is removed before at most one is added again, so a tier change or a lost
        // lightning neighbour leaves no old effect behind.
        for(int i = 0; i < lightningMods.Count; i++)
        {
            afterEffectGroup.RemoveModifier(lightningMods[i]);
        }

        for(int i = 0; i < adjacentUpgradeHandlers.Count; i++)
        {
            if(adjacentUpgradeHandlers[i].myTile.terrainData.isElemental &&
                adjacentUpgradeHandlers[i].myTile.terrainData.elementType == ElementType.Lightning)
            {
                // The tier is used directly as an index into lightningMods, so it must stay below
                // the number of baseLightningMods.
                int tier = TileTierHandler.I.lightningTier;
                afterEffectGroup.AddModifier(lightningMods[tier]);
                return;
            }
        }
    }
    private void SetupLightningMods()
    {
        lightningMods = new List<LightningExplosion>();

        for(int i = 0; i < baseLightningMods.Count; i++)
        {
            // Each tier is cloned and wired to this geyser's on-hit handler and AoE group.
            var mod = Instantiate(baseLightningMods[i]);
            mod.myOnHitHandler = onHitHandler;
            mod.myAoeGroup = aoeGroup;
            lightningMods.Add(mod);
        }
    }

    private void CheckForWind()
    {
        // Uses the same remove-then-add pattern as lightning, working directly on the on-hit
        // group's modifier list.
        onHitHandler.onHitGroup.modifiers.Remove(windDebuff);

        for (int i = 0; i < adjacentUpgradeHandlers.Count; i++)
        {
            if (adjacentUpgradeHandlers[i].myTile.terrainData.isElemental &&
                adjacentUpgradeHandlers[i].myTile.terrainData.elementType == ElementType.Wind)
            {
                onHitHandler.onHitGroup.modifiers.Add(windDebuff);
                return;
            }
        }
    }
    private void SetupWindMods()
    {
        // Both the debuff modifier and the debuff it applies are cloned, so this geyser changes
        // its own copies only.
        windDebuff = Instantiate(windDebuff);
        windDebuff.debuffToApply = Instantiate(windDebuff.debuffToApply);
        windDebuff.onHitGroup = onHitHandler.onHitGroup;
        CheckForWind();
    }

    void CheckConditionalUpgrades()
    {
        CheckFlierTargeting();
        CheckForFire();
        CheckForLightning();
        CheckForWind();
    }

    #region Activate / Deactivate
    public void SetStatus(bool status)
    {
        if (status)
        {
            SetActive();
        }
        else
        {
            SetInactive();
        }

        isActive = status;
        // SetActive does not restore the flamethrower. It comes back only when CheckForFire next
        // runs.
        attackHandler.isActive = status; ;
    }

    void SetActive()
    {
        modelObj.SetActive(true);
    }
    void SetInactive()
    {
        modelObj.SetActive(false);
        flamethrowerAttacker.isActive = false;
        flameThrowerPs.Stop();
    }
    #endregion

    private void OnDestroy()
    {
        GeyserManager.I.onSpiritDictChange -= SetUpgradeHandlers;

        //unsub all listeners
        for(int i = 0; i < adjacentUpgradeHandlers.Count; i++)
        {
            // Unsubscribes from every listed handler so none calls back into this geyser once it
            // is destroyed.
            adjacentUpgradeHandlers[i].onModifierChange -= CheckConditionalUpgrades;
        }
    }
}
