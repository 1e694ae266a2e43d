/*
 * Fills a preview of an upgrade tree. It covers three tier rows, three fourth-tier rows reached
 * through the nextTier of each of the first three third-tier upgrades, and one element panel each
 * for fire, lightning and wind.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HGTreePreview : MonoBehaviour
{
    public TreePanelHellement fireHellement;
    public TreePanelHellement lightningHellement;
    public TreePanelHellement windHellement;

    public List<TreePanelItem> tier1;
    public List<TreePanelItem> tier2;
    public List<TreePanelItem> tier3;
    public List<TreePanelItem> tier4L;
    public List<TreePanelItem> tier4M;
    public List<TreePanelItem> tier4R;

    public void SetTree(UpgradeTree tree)
    {
        // The coroutine runs on the LevelSelector instance rather than on this component, and it
        // waits two frames before filling anything.
        LevelSelector.I.StartCoroutine(DelayedSetTree(tree));
        
    }
    IEnumerator DelayedSetTree(UpgradeTree tree)
    {
        yield return null;
        yield return null;
        FillTier(tree.upgradeTiers[0], tier1);
        FillTier(tree.upgradeTiers[1], tier2);
        FillTier(tree.upgradeTiers[2], tier3);
        FillTier(tree.upgradeTiers[2].upgrades[0].nextTier, tier4L);
        FillTier(tree.upgradeTiers[2].upgrades[1].nextTier, tier4M);
        FillTier(tree.upgradeTiers[2].upgrades[2].nextTier, tier4R);

        fireHellement.FillUpgrade(tree, ElementType.Fire);
        lightningHellement.FillUpgrade(tree, ElementType.Lightning);
        windHellement.FillUpgrade(tree, ElementType.Wind);
    }

    

    private void FillTier(UpgradeTier tier, List<TreePanelItem> panelItems)
    {
        // The loop is driven by the panel items, so the tier must hold at least as many upgrades
        // as the list has items.
        for(int i = 0; i < panelItems.Count; i++)
        {
            panelItems[i].FillUpgrade(tier.upgrades[i]);
        }
    }

    
}
