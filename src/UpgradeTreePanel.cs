/*
 * Shows a spirit's upgrade tree in a panel. FillPanel loads the name, the element items, the tier
 * items and the stats from the selected BuildingTile. HighlightPurchasedUpgrades then marks which
 * upgrades are bought, open or locked. DisablePanel closes the panel again and also runs on an
 * input state reset or a click outside the deselection group. The three element items and the six
 * tier lists are fixed panel slots that FillTiers fills from the tree, and OnDisable resets them
 * all to default.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.EventSystems;

public class UpgradeTreePanel : MonoBehaviour
{
    /// <summary>
    /// Single instance; a second copy destroys its own GameObject in Awake.
    /// </summary>
    public static UpgradeTreePanel I;

    public StatItemHandler statItemHandler;
    public TextMeshProUGUI aboutDesc;

    public MoveablePanel panel;
    public VolumeBlur volumeBlur;

    [Space]
    public TextMeshProUGUI nameTmp;
    
    [Space]
    public MoveablePanel topPanel;
    public MoveablePanel bottomPanel;
    public MoveablePanel previewPanel;
    public MoveablePanel enemyPreviewPanel;
    public MoveablePanel upgradePanel;

    [Header("Hellement Items")]
    public TreePanelHellement fireItem;
    public TreePanelHellement lightningItem;
    public TreePanelHellement windItem;

    [Header("Panel Items")]
    public List<TreePanelItem> tier1;
    public List<TreePanelItem> tier2;
    public List<TreePanelItem> tier3;
    public List<TreePanelItem> tier4L;
    public List<TreePanelItem> tier4M;
    public List<TreePanelItem> tier4R;

    PanelDeselectionGroup deselectionGroup;

    void Awake()
    {
        if(I != null)
        {
            Destroy(this.gameObject);
            return;
        }
        
        I = this;
    }

    void Start()
    {
        InputStateManager.onStateReset += DisablePanel;
        deselectionGroup = GetComponent<PanelDeselectionGroup>();
        deselectionGroup.onGroupNotClicked += DisablePanel;

        // The panel starts hidden until FillPanel animates it in.
        panel.gameObject.SetActive(false);
    }

    public void FillPanel(BuildingTile spirit)
    {
        // Clearing highlights first keeps the previous spirit's states from showing.
        // HighlightPurchasedUpgrades is a separate call, and it must follow if bought upgrades are
        // to be marked.
        UpgradeHoverPanel.I.DisablePanel();
        ClearHighlights();

        UpgradeTree tree = spirit.upgradeHandler.tree;
        
        nameTmp.text = I2.Loc.LocalizationManager.GetTranslation(spirit.spiritTitle).ToUpper();

        // The other HUD panels slide out while the tree panel slides in; DisablePanel slides the
        // top and bottom panels back in.
        topPanel.AnimateOut();
        bottomPanel.AnimateOut();
        previewPanel.AnimateOut();
        enemyPreviewPanel.AnimateOut();
        upgradePanel.AnimateOut();
        
        panel.AnimateIn();

        fireItem.FillUpgrade(tree, ElementType.Fire);
        lightningItem.FillUpgrade(tree, ElementType.Lightning);
        windItem.FillUpgrade(tree, ElementType.Wind);

        fireItem.SetState(TreePanelItem.UpgradeState.Active);
        lightningItem.SetState(TreePanelItem.UpgradeState.Active);
        windItem.SetState(TreePanelItem.UpgradeState.Active);

        FillTiers(tree);

        statItemHandler.FillStats(spirit.statGetter);
        aboutDesc.SetText(I2.Loc.LocalizationManager.GetTranslation(spirit.statGetter.aboutDescription));

        // Input switches to the selecting state and the screen is blurred. DisablePanel resets the
        // blur only if the panel object is still active.
        InputStateManager.SwitchStateTo(InputStateManager.selectingState);
        
        volumeBlur.BlurScreen();

        // Enables the deselection group, whose onGroupNotClicked event closes the panel.
        deselectionGroup.groupIsActive = true;
    }

    public void HighlightPurchasedUpgrades(BuildingTile spirit)
    {
        // An elemental tile fixes one element: its item shows Purchased and the other two show
        // Inactive. A plain tile leaves all three Active.
        if(spirit.myTile.terrainData.isElemental)
        {
            switch(spirit.myTile.terrainData.elementType)
            {
                case ElementType.Fire:
                fireItem.SetState(TreePanelItem.UpgradeState.Purchased);
                lightningItem.SetState(TreePanelItem.UpgradeState.Inactive);
                windItem.SetState(TreePanelItem.UpgradeState.Inactive);
                break;
                
                case ElementType.Lightning:
                fireItem.SetState(TreePanelItem.UpgradeState.Inactive);
                lightningItem.SetState(TreePanelItem.UpgradeState.Purchased);
                windItem.SetState(TreePanelItem.UpgradeState.Inactive);
                break;
                
                case ElementType.Wind:
                fireItem.SetState(TreePanelItem.UpgradeState.Inactive);
                lightningItem.SetState(TreePanelItem.UpgradeState.Inactive);
                windItem.SetState(TreePanelItem.UpgradeState.Purchased);
                break;
            }
        }
        else
        {
            fireItem.SetState(TreePanelItem.UpgradeState.Active);
            lightningItem.SetState(TreePanelItem.UpgradeState.Active);
            windItem.SetState(TreePanelItem.UpgradeState.Active);
        }

        HighlightTier(tier1, false);
        HighlightTier(tier2, false);

        // The tier3 result picks the tier 4 branch. A result of 0 leaves all three branches open.
        // A result of 1, 2 or 3 keeps only the left, middle or right branch highlighted normally
        // and locks the other two. Example: a tier3 purchase in slot 2 gives idx 2, so tier4M is
        // highlighted and tier4L and tier4R are set Inactive.
        int idx = HighlightTier(tier3, false);

        if(idx == 0) //none
        {
            HighlightTier(tier4L, false);
            HighlightTier(tier4M, false);
            HighlightTier(tier4R, false);
        }
        else if (idx == 1) //left
        {
            HighlightTier(tier4L, false);
            HighlightTier(tier4M, true);
            HighlightTier(tier4R, true);
        }
        else if (idx == 2) //mid
        {
            HighlightTier(tier4L, true);
            HighlightTier(tier4M, false);
            HighlightTier(tier4R, true);
        }
        else if (idx == 3) //right
        {
            HighlightTier(tier4L, true);
            HighlightTier(tier4M, true);
            HighlightTier(tier4R, false);
        }
    }

    #region Tier Handling Methods
    /// <summary>
    /// Returns the 1-based slot of the first purchased upgrade, or 0 if none is found; the scan
    /// also stops at a slot with no upgrade. Before a purchase is found, open slots show Active.
    /// Once one is found, the loop restarts at 0 so every unbought slot, earlier ones included,
    /// becomes Inactive. Example: [open, bought, open] returns 2, with slot 2 Purchased and slots 1
    /// and 3 Inactive. With allAreInactive true, every slot is set Inactive and 0 is returned.
    /// </summary>
    int HighlightTier(List<TreePanelItem> tier, bool allAreInactive)
    {
        bool foundActive = false;
        int idx = 0;

        for(int i = 0; i < tier.Count;i++)
        {
            if(allAreInactive)
            {
                tier[i].SetState(TreePanelItem.UpgradeState.Inactive);
                continue;
            }

            if(tier[i].upgrade == null)
            {
                return idx;
            }

            if(foundActive && !tier[i].upgrade.purchased)
            {
                tier[i].SetState(TreePanelItem.UpgradeState.Inactive);
            }
            else if(tier[i].upgrade.purchased)
            {
                if(!foundActive)
                {
                    tier[i].SetState(TreePanelItem.UpgradeState.Purchased);

                    foundActive = true;
                    idx = i + 1;
                    i = -1;
                }
            }
            else
            {
                tier[i].SetState(TreePanelItem.UpgradeState.Active);
            }
        }
        return idx;
    }

    public void ClearHighlights()
    {
        // tier2 and the three tier4 lists are indexed by tier1's count, so they need at least as
        // many items as tier1; tier3 gets its own loop.
        for(int i = 0; i < tier1.Count; i++)
        {
            tier1[i].SetState(TreePanelItem.UpgradeState.Active);
            tier2[i].SetState(TreePanelItem.UpgradeState.Active);

            tier4L[i].SetState(TreePanelItem.UpgradeState.Active);
            tier4M[i].SetState(TreePanelItem.UpgradeState.Active);
            tier4R[i].SetState(TreePanelItem.UpgradeState.Active);
        }

        for(int i = 0; i < tier3.Count;i++)
        {
            tier3[i].SetState(TreePanelItem.UpgradeState.Active);
        }
    }
    #endregion


    #region Fill Tier Handling
    void FillTier(UpgradeTier tier, List<TreePanelItem> panelItems)
    {
        for(int i = 0; i < panelItems.Count; i++)
        {
            // Panel items past the tier's upgrade count are left as they were.
            if(i >= tier.upgrades.Count)
            {
                return;
            }

            panelItems[i].FillUpgrade(tier.upgrades[i]);
        }
    }

    void FillTiers(UpgradeTree tree)
    {
        FillTier(tree.upgradeTiers[0], tier1);

        // Trees with fewer than three tiers fill only the tiers they have. Tier 1 is read
        // unconditionally, so upgradeTiers needs at least one entry.
        if(tree.upgradeTiers.Count < 2)
        {
            return;
        }

        FillTier(tree.upgradeTiers[1], tier2);

        if(tree.upgradeTiers.Count < 3)
        {
            return;
        }

        // With three tiers, the first three tier 3 upgrades supply their nextTier to the left,
        // middle and right tier 4 lists, so tier 3 must hold at least three upgrades.
        FillTier(tree.upgradeTiers[2], tier3);

        //Tier 4
        FillTier(tree.upgradeTiers[2].upgrades[0].nextTier, tier4L);
        FillTier(tree.upgradeTiers[2].upgrades[1].nextTier, tier4M);
        FillTier(tree.upgradeTiers[2].upgrades[2].nextTier, tier4R);
    }

    void ResetUpgradesToDefault()
    {
        for(int i = 0; i < tier1.Count; i++)
        {
            tier1[i].ResetToDefault();
        }

        for(int i = 0; i < tier2.Count; i++)
        {
            tier2[i].ResetToDefault();
        }
        
        for(int i = 0; i < tier3.Count; i++)
        {
            tier3[i].ResetToDefault();
        }

        for(int i = 0; i < tier4L.Count; i++)
        {
            tier4L[i].ResetToDefault();
        }

        for(int i = 0; i < tier4M.Count; i++)
        {
            tier4M[i].ResetToDefault();
        }
        
        for(int i = 0; i < tier4R.Count; i++)
        {
            tier4R[i].ResetToDefault();
        }
    }

    #endregion

    public void DisablePanel()
    {
        InputStateManager.SwitchStateTo(InputStateManager.selectingState);
        
        topPanel.AnimateIn();
        bottomPanel.AnimateIn();
        
        // The enemy preview panel comes back only before the wave has started.
        if(!WaveManager.I.waveHasStarted)
        {
            enemyPreviewPanel.AnimateIn();
        }

        panel.AnimateOut();

        RangeHighlighter.I.ClearRange();

        if(panel.gameObject.activeSelf)
        {
            volumeBlur.ResetBlur();
        }

        UpgradeHoverPanel.I.DisablePanel();

        SpiritPreviewCamera.I.DisableCamera();

        SuperHighlighter.I.DisableHighlight();
    }

    void OnDisable()
    {
        // Returns every tier slot to its default whenever the panel object is disabled.
        ResetUpgradesToDefault();
    }

    void OnDestroy()
    {
        // Both handlers are removed so the events keep no reference to a destroyed panel.
        InputStateManager.onStateReset -= DisablePanel;
        deselectionGroup.onGroupNotClicked -= DisablePanel;
    }
}
