/*
 * Serializable upgrade entry for a tower's upgrade menu. It holds display text, a base cost,
 * modifiers, purchase conditions and an optional model change. Purchase checks affordability and
 * conditions, charges the resource, then applies modifiers and model through the owning
 * UpgradeHandler. Repurchasable entries grow their cost instead of being marked purchased.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class Upgrade
{
    public Sprite Icon;
    [TextArea]
    public string label;
    [TextArea]
    public string desc;
    [TextArea]
    public string descLong;
    public int cost;

    public int Cost
    {
        get
        {
            // Example: cost 100, soulCostMulti 1.23, upgradeCostMulti 1 gives 123, trimmed to 120.
            int toReturn = Mathf.RoundToInt(DifficultyManager.soulCostMulti * cost * handler.upgradeCostMulti);
            // Removing the remainder rounds the price toward zero to a multiple of 5.
            return toReturn - (toReturn % 5);
        }
    }
    [HideInInspector] public bool purchased;
    [HideInInspector] public bool locked;

    /// <summary>
    /// handler and modelUpgradeHandler must be assigned before Purchase runs.
    /// </summary>
    [HideInInspector] public UpgradeHandler handler;
    [HideInInspector] public ModelUpgradeHandler modelUpgradeHandler;

    public UpgradeTier nextTier;
    public List<Modifier> modifiers = new List<Modifier>();
    public List<UpgradeCondition> upgCons = new List<UpgradeCondition>();
    public ModelUpgrade modelUpgrade;

    public bool isSealed;
    public bool canRepurchase;
    public bool skipReloading;
    [HideInInspector] public int investedSouls;
    [HideInInspector] public int purchaseCount;
    public float costMultiplier;

    public bool Purchase(bool bypassCost = false, bool bypassConditionCheck = false)
    {
        if (!bypassCost && handler.resourceType.Count < Cost)
        {
            return false; //can't afford
        }

        // Conditions run in order; the first failure shows its errorMessage and stops the purchase
        // before anything is charged.
        if (!bypassConditionCheck)
        {
            for (int i = 0; i < upgCons.Count; i++)
            {
                if (!upgCons[i].ConditionFulfilled(handler))
                {
                    CanvasPanelManager.I.botCenAbvUpgPanel.FillPanelDesc(upgCons[i].errorMessage, 5);
                    return false;
                }
                
            }
        }

        // Payment comes only after both checks, so a refused purchase never spends resources.
        if (!bypassCost)
        {
            handler.resourceType.Remove(Cost);
        }

        for (int i = 0; i < modifiers.Count; i++)
        {
            handler.ApplyModifier(modifiers[i]);
        }

        if (modelUpgrade != null)
        {
            modelUpgradeHandler.ApplyModelUpgrade(modelUpgrade);
        }

        if (canRepurchase)
        {
            // Cost is read before cost is raised, so investedSouls grows by this purchase's price.
            investedSouls += Cost;
            // Example: cost 100 with costMultiplier 1.33 gives 133, trimmed to 130.
            cost = Mathf.FloorToInt(cost * costMultiplier);
            cost -= cost % 5;
            purchaseCount++;
            // Repurchasable upgrades never set purchased, so they stay available.
            return true;
        }

        purchased = true;

        return true;
    }

    /// <summary>
    /// Marks the upgrade bought and applies its model change while skipping cost, conditions and
    /// modifiers.
    /// </summary>
    public void PurchaseWithoutModApplication()
    {
        purchased = true;
        if (modelUpgrade != null)
        {
            modelUpgradeHandler.ApplyModelUpgrade(modelUpgrade);
        }
    }
}
