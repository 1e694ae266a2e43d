/*
 * Fills a hover panel with one element's placement-bonus tiers from an upgrade tree: icon, title,
 * one description per tier, and outlines marking the tiers reached. The current tier comes from
 * TileTierHandler when present; tiers above it are greyed and keep their outlines off. ResetPanel
 * turns every outline off first so only the chosen element shows.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class HellementBonusPanel : MonoBehaviour
{
    public HoverPanel hoverPanel;
    public Image icon;
    public TextMeshProUGUI title;
    public List<TextMeshProUGUI> tierDescTmps;
    public List<GameObject> fireTierOutlines;
    public List<GameObject> lightningTierOutlines;
    public List<GameObject> windTierOutlines;
    public GameObject fireOutline;
    public GameObject lightningOutline;
    public GameObject windOutline;
    public Color greyTmpColor;

    public void FillPanel(UpgradeTree tree, ElementType element)
    {
        if (hoverPanel != null)
        {
            hoverPanel.ActivatePanel();
        }
        ResetPanel();
        List<PlacementBonusTier> tiers;
        List<GameObject> tierObjs;

        // Zero-based tier used when no TileTierHandler exists; with three descriptions it lights
        // all of them.
        int tier = 2;
        switch (element)
        {
            case ElementType.Fire:
                tiers = tree.fireTiers;
                icon.sprite = tree.fireSprite;
                title.SetText(LocalizationManager.GetTranslation(tree.fireTitle.ToUpper()));
                fireOutline.SetActive(true);
                tierObjs = fireTierOutlines;
                if (TileTierHandler.I != null)
                    tier = TileTierHandler.I.fireTier;
                break;
            case ElementType.Lightning:
                tiers = tree.lightningTiers;
                icon.sprite = tree.lightningSprite;
                title.SetText(LocalizationManager.GetTranslation(tree.lightningTitle).ToUpper());
                lightningOutline.SetActive(true);
                tierObjs = lightningTierOutlines;
                if (TileTierHandler.I != null)
                    tier = TileTierHandler.I.lightningTier;
                break;
            case ElementType.Wind:
                tiers = tree.windTiers;
                icon.sprite = tree.windSprite;
                title.SetText(LocalizationManager.GetTranslation(tree.windTitle.ToUpper()));
                windOutline.SetActive(true);
                tierObjs = windTierOutlines;
                if (TileTierHandler.I != null)
                    tier = TileTierHandler.I.windTier;
                break;
            // Any other element leaves the panel reset, with no outlines shown.
            default:
                return;
        }

        // The count of description texts drives the loop, so tiers and tierObjs need at least that
        // many entries.
        for (int i = 0; i < tierDescTmps.Count; i++)
        {
            tierDescTmps[i].SetText(LocalizationManager.GetTranslation(tiers[i].tierDesc));

            // Example: tier 0 lights only the first description and its outline; indexes 1 and 2
            // are greyed.
            if (tier < i)
            {
                tierDescTmps[i].color = greyTmpColor;
                continue;
            }

            tierDescTmps[i].color = Color.white;
            tierObjs[i].SetActive(true);
        }
    }

    void ResetPanel()
    {
        // Uses the fire list's count for all three outline lists, so the lightning and wind lists
        // must be at least that long.
        for (int i = 0; i < fireTierOutlines.Count; i++)
        {
            fireTierOutlines[i].SetActive(false);
            lightningTierOutlines[i].SetActive(false);
            windTierOutlines[i].SetActive(false);
        }

        fireOutline.SetActive(false);
        lightningOutline.SetActive(false);
        windOutline.SetActive(false);
    }

    public void DisablePanel()
    {
        hoverPanel.DeactivatePanel();
    }

}
