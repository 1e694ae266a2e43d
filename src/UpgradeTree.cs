/*
 * Asset describing a tower's upgrades: the main tiers in order, the fourth-tier branches reached
 * through the third tier's upgrades, the initial modifiers, and placement bonus tiers for each
 * element. Its methods walk the purchased state to find the current tier. They also turn that
 * state into a six-slot list of indices and back, for saving and restoring.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Upgrade Tree", menuName = "Upgrades/Tree")]
public class UpgradeTree : ScriptableObject
{
    public int unsealCost = 1;
    public SpiritProgData mySpiritProgData;
    public List<UpgradeTier> upgradeTiers = new List<UpgradeTier>();
    public List<Modifier> initialModifiers;

    public string fireTitle;
    public Sprite fireSprite;
    [HideInInspector] public bool isOnFire = false;
    /// <summary>
    /// The 3 is only an initial capacity; the list starts empty until it is filled.
    /// </summary>
    public List<PlacementBonusTier> fireTiers = new List<PlacementBonusTier>(3);

    public string lightningTitle;
    public Sprite lightningSprite;
    [HideInInspector] public bool isOnLightning = false;
    public List<PlacementBonusTier> lightningTiers = new List<PlacementBonusTier>(3);

    public string windTitle;
    public Sprite windSprite;
    [HideInInspector] public bool isOnWind = false;
    public List<PlacementBonusTier> windTiers = new List<PlacementBonusTier>(3);

    /// <summary>
    /// Returns the current upgrade tier *on the held tree*
    /// </summary>
    /// <returns></returns>
    public UpgradeTier GetCurrentTier()
    {
        UpgradeTier curTier = null;
        int tierIndex = 0;

        // Follows purchases from the first main tier. A purchased upgrade with a nextTier leads
        // into that tier, and one without a nextTier leads to the next main tier. The first tier
        // with no purchase is returned, as is the last main tier when its purchase has no
        // nextTier. Example: with three main tiers, a purchase without a nextTier in tier 0 and
        // none in tier 1 returns tier 1.
        while (true)
        {
            if (curTier == null)
            {
                curTier = upgradeTiers[tierIndex];
            }

            for (int j = 0; j < curTier.upgrades.Count; j++)
            {
                if (curTier.upgrades[j].purchased)
                {
                    if (curTier.upgrades[j].nextTier != null)
                    {
                        curTier = curTier.upgrades[j].nextTier;
                        break;
                    }
                    else
                    {
                        if (tierIndex >= (upgradeTiers.Count - 1))
                        {
                            return curTier;
                        }

                        tierIndex++;
                        curTier = null;
                        break;
                    }
                }

                // Reached on the last upgrade only when no upgrade in this tier was purchased,
                // because a purchase breaks out first.
                if (j == curTier.upgrades.Count - 1)
                {
                    return curTier;
                }
            }
        }
    }

    public List<int> GetProgressState()
    {
        List<int> progState = new List<int>();
        // Slots 0 to 2 are the main tiers, and slots 3 to 5 are the nextTier of the third tier's
        // upgrades 0, 1 and 2. Each slot holds the index of the first purchased upgrade, or -1 if
        // none. A tree with one main tier yields a single slot. Example: if only upgrade 1 of tier
        // 0 is bought, the result is [1, -1, -1, -1, -1, -1].
        for (int i = 0; i < 6; i++)
        {
            if (upgradeTiers.Count == 1 && i == 1)
                break;

            progState.Add(-1);
            UpgradeTier tier;
            if (i < 3) //Could do modulus
                tier = upgradeTiers[i];
            else
                tier = upgradeTiers[2].upgrades[i - 3].nextTier; //t4 Tier

            for (int j = 0; j < tier.upgrades.Count; j++)
            {
                if (tier.upgrades[j].purchased)
                {
                    progState[i] = j; //There should only be 1 purchased per path
                    break;
                }
            }
        }

        return progState;
    }

    public void SetProgressState(List<int> state)
    {
        // Reverses GetProgressState using the same slot layout, so state needs as many entries;
        // slots holding -1 leave their tier untouched.
        for (int i = 0; i < 6; i++)
        {
            if (upgradeTiers.Count == 1 && i == 1)
                break;

            int progVal = state[i];
            if (progVal == -1)
                continue;

            UpgradeTier tier;
            if (i < 3) //Could do modulus
                tier = upgradeTiers[i];
            else
                tier = upgradeTiers[2].upgrades[i - 3].nextTier; //t4 Tier

            // Repurchasable upgrades are not bought here, because HandleRepurchaseable replays
            // them with a count. Upgrades marked skipReloading go through
            // PurchaseWithoutModApplication instead of Purchase.
            if (!tier.upgrades[progVal].canRepurchase)
            {
                if (tier.upgrades[progVal].skipReloading)
                {
                    tier.upgrades[progVal].PurchaseWithoutModApplication();
                }
                else
                    tier.upgrades[progVal].Purchase(true, true); //could cause errors w/prog
            }

            // Every other upgrade in the slot's tier is locked, even when the chosen upgrade is
            // repurchasable.
            for (int j = 0; j < tier.upgrades.Count; j++)
            {
                Upgrade up = tier.upgrades[j];
                if (j != progVal)
                    up.locked = true;
            }
        }
    }
 
    public void HandleRepurchaseable(int ct, int tierIndex, int upgradeIndex)
    {
        UpgradeTier tier;
        // Uses the same index layout as the progress state: 0 to 2 are main tiers and 3 to 5 are
        // fourth-tier branches.
        if (tierIndex < 3) //Could do modulus
            tier = upgradeTiers[tierIndex];
        else
            tier = upgradeTiers[2].upgrades[tierIndex - 3].nextTier; //t4 Tier

        Upgrade up = tier.upgrades[upgradeIndex];

        // Purchases the chosen upgrade ct times; a zero or negative ct does nothing.
        for (int i = 0; i < ct; i++)
        {
            up.Purchase(true, true);
        }
    }
}
