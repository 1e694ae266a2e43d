/*
 * Describes a tower that can be placed on a hex tile and prices it for buying and selling. Its buy
 * cost is scaled by difficulty and rounded down to a multiple of five. Its resale value combines
 * that cost with the souls spent in its upgrade tree, at full value until a wave starts and at
 * three quarters afterwards. It subscribes to the wave manager's start-wave event in Start,
 * unsubscribes in OnDestroy, and raises selection events for listeners.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// This class determines whether a hextile can have a building painted onto it
/// This class is placed on the prefabs on the UI
/// It should be dragged from the TilePaintSelector object into the selected tile type field to communicate what should happen onto painting
/// 
/// Also used to identify the spirit type in the upgrade tree
/// </summary>
public class BuildingTile : MonoBehaviour, ITileType, IBuyableTile
{
    public string spiritName;
    public string spiritTitle;
    public int spiritID;
    public TowerType myTowerType;
    [TextArea]
    public string description;
    public Sprite sprite;
    public bool walkable;
    public bool buildable;
    public bool sellable;
    public int soulCost;
    public bool willPersist;
    public float resaleValue;
    public event System.Action onSelected;
    public event System.Action onDeselected;
    public UpgradeHandler upgradeHandler;
    public ITowerStatusSaver statusSaver;
    public HexTile myTile;
    public TowerStatGetter statGetter;
    public GameObject modelObj;
    public SpiritStatHandler myStatHandler;
    [Header("Tower Preview")]
    public bool canBuyFlierTargeting;
    [Header("Buttons")]
    public List<DirectionalSetting> dirSettingButtons;
    public bool isSelected;

    public string SpiritName
    {
        get { return spiritName; }
    }
    public bool Walkable
    {
        get { return walkable; }
        set { walkable = value; }
    }
    public bool Buildable
    {
        get { return buildable; }
        set { buildable = value; }
    }
    public int SoulCost
    {
        get 
        {
            // Example: a multiplier of 1.2 on a base cost of 48 gives 57.6, which rounds to 58,
            // and 58 minus 58 % 5 gives 55.
            int cost = Mathf.RoundToInt(DifficultyManager.soulCostMulti * soulCost);
            return cost - cost % 5;
        }
        set 
        {
            soulCost = value;
        }
    }
    public UpgradeHandler UpgradeHandler { get { return upgradeHandler; } }

    private void Awake()
    {
        if(upgradeHandler == null)
        {
            // Only filled in when unassigned, so a handler set in the inspector is kept.
            upgradeHandler = GetComponentInChildren<UpgradeHandler>();
        }
        statusSaver = GetComponent<ITowerStatusSaver>();
        myTile = GetComponentInParent<HexTile>();
        statGetter = GetComponent<TowerStatGetter>();
    }
    void Start()
    {
        sellable = true;
        // A tower built while a wave is already running is handled at once, because that wave's
        // start event has already fired.
        if (WaveManager.I.waveHasStarted)
        {
            SetUnsellable();
        }
        WaveManager.I.onStartWave += SetUnsellable;

        // Full refund until a wave starts; SetResaleValue then drops it to 0.75.
        resaleValue = 1f;
        if (WaveManager.I.waveHasStarted)
        {
            SetResaleValue();
        }
        WaveManager.I.onStartWave += SetResaleValue;
    }
    public int GetResaleValue(bool reducedValue = true)
    {
        // Passing false ignores the post-wave discount and prices everything at full cost.
        float multi = resaleValue;
        if (!reducedValue)
        {
            multi = 1f;
        }
        // Each amount is truncated to int separately; with SoulCost 100 and a multiplier of 0.75,
        // the tower alone gives 75.
        int value = (int)(SoulCost * multi);
        foreach(UpgradeTier tier in upgradeHandler.tree.upgradeTiers)
        {
            value += GetCostOfTier(tier, multi);
        }
        return value;
    }
    /// <summary>
    /// This is a recursive function that iterates through the upgradeTree to determine how much each tower is worth
    /// </summary>
    private int GetCostOfTier(UpgradeTier tier, float resaleMulti)
    {
        int value = 0;
        foreach(Upgrade upgrade in tier.upgrades)
        {
            // Repurchasable upgrades count the souls actually invested; other upgrades count their
            // cost only once purchased. Child tiers are counted whether or not their parent
            // upgrade was bought.
            if(upgrade.canRepurchase)
            {
                value += (int)(upgrade.investedSouls * resaleMulti);
            }
            else if(upgrade.purchased)
            {
                value += (int)(upgrade.Cost * resaleMulti);
            }
            if(upgrade.nextTier != null)
            {
                value += GetCostOfTier(upgrade.nextTier, resaleMulti);
            }
        }
        return value;
    }
    public Dictionary<Resource, int> GetResale()
    {
        Dictionary<Resource, int> returnValue = new Dictionary<Resource, int>();
        Resource resourceType = upgradeHandler.resourceType;
        UpgradeTree tree = upgradeHandler.tree;
        // Upgrades are paid in the handler's resource. When that is not souls, the base cost goes
        // under souls and upgrade refunds collect under the other resource, starting from zero.
        if (resourceType != ResourceManager.I.souls)
        {
            returnValue.Add(resourceType, 0);
            returnValue.Add(ResourceManager.I.souls, (int)(SoulCost * resaleValue));
        }
        else
        {
            returnValue.Add(resourceType, (int)(SoulCost * resaleValue));
        }
        // Only the tiers listed directly in the tree are walked here; each purchased upgrade adds
        // its Cost times resaleValue.
        foreach(UpgradeTier tier in tree.upgradeTiers)
        {
            foreach(Upgrade upgrade in tier.upgrades)
            {
                if(upgrade.purchased)
                {
                    returnValue[resourceType] += (int)(upgrade.Cost * resaleValue);
                }
            }
        }

        return returnValue;
    }

    public void SetUnsellable()
    {
        // Selling is locked at wave start only on difficulties that lock it or for towers marked
        // to persist.
        if (DifficultyManager.setUnsellable || willPersist)
        {
            sellable = false;
        }
    }

    public void SetUnsellableImmediate()
    {
        StartCoroutine(DelayedUnsellable());
    }
    private IEnumerator DelayedUnsellable()
    {
        yield return new WaitForEndOfFrame();
        sellable = false;
    }

    public void InvokeSelected() 
    {
        isSelected = true;
        onSelected?.Invoke(); 
    }
    public void InvokeDeselected() 
    {
        isSelected = false;
        onDeselected?.Invoke(); 
    }

    public void SetResaleValue()
    {
        resaleValue = 0.75f;
        
    }

    /// <summary>
    /// Removes both handlers added in Start so the wave manager no longer calls into a destroyed
    /// tower.
    /// </summary>
    private void OnDestroy()
    {
        WaveManager.I.onStartWave -= SetUnsellable;
        WaveManager.I.onStartWave -= SetResaleValue;
    }
}
public interface ITileType
{
    public string SpiritName { get; }
    public bool Walkable { get; set; }
    public bool Buildable { get; set; }
}
public interface IBuyableTile : ITileType
{
    public int SoulCost { get; set; }
}
