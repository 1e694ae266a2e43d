/*
 * A player mod that raises the tier of one or more elements. ModIsValid does the setup: it finds
 * which elements qualify under the chosen mode and picks elementsToUpgrade of them at random into
 * selectedElements. It also records tierNumber, which ApplyPlayerMod and the description then use.
 * With dontInitialize set, validation passes and the selection configured on the asset is kept.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using HeathenEngineering.SteamworksIntegration;

[CreateAssetMenu(fileName = "Upgrade Element Tier", menuName = "Event Mods/Player/Upgrade Element Tier")]
public class UpgradeElementTier : PlayerEventMod
{
    public enum UpgradeMode
    {
        Flat,
        SetMultipleEquivalent,
    }

    [Header("Mod Settings")]
    public UpgradeMode upgradeMode;
    public int tierUpCount; // how far to tier up element (writes to buildings directly)
    public int elementsToUpgrade; // how many different elements do we want to upgrade(ex., 1, 2, 3)
    public int minTier;     // setmultiple only: how high do the affected elements' tiers need to be
    public List<ElementType> selectedElements;
    /// <summary>
    /// Tier of the first selected element after the upgrade, set by ModIsValid; the description
    /// shows it plus one.
    /// </summary>
    public int tierNumber;

    /// <summary>
    /// Skips selection in ModIsValid and keeps selectedElements and tierNumber as set on the asset.
    /// </summary>
    public bool dontInitialize;

    /// <summary>
    /// Rebuilt on each read, so it follows the latest selection and language.
    /// </summary>
    public override string ModDesc => GetModDesc();


    public override void ApplyPlayerMod()
    {
        // Upgrades each selected element once per pass, for tierUpCount passes; with two elements
        // and tierUpCount 2, the order is A, B, A, B.
        for (int i = 0; i < tierUpCount; i++)
            for (int j = 0; j < selectedElements.Count; j++)
                TileTierHandler.I.UpgradeElement(selectedElements[j]);
    }


    public override bool ModIsValid()
    {
        if(dontInitialize)
        {
            return true;
        }

        TileTierHandler ref_tth = TileTierHandler.I;

        // Clearing first discards picks from an earlier validation of this asset.
        selectedElements.Clear();

        List<ElementType> validElements;
        switch (upgradeMode)
        {
            case UpgradeMode.Flat:
                validElements = FindValidElementsFlat();
                break;
            case UpgradeMode.SetMultipleEquivalent:
                validElements = FindValidElementsSimilar();
                break;
            default:
                return false;
        }

        if(validElements == null || validElements.Count == 0 || validElements.Count < elementsToUpgrade)
        {
            return false;
        }

        // Picks without replacement; the check above ensures enough valid elements remain.
        for(int i = 0; i < elementsToUpgrade; i++)
        {
            int randomIndex = UnityEngine.Random.Range(0, validElements.Count);
            selectedElements.Add(validElements[randomIndex]);
            validElements.RemoveAt(randomIndex);
        }

        // Only the first selected element sets tierNumber, so with several elements the number
        // reflects that one.
        switch (selectedElements[0])
        {
            case ElementType.Fire:
                tierNumber = ref_tth.fireTier + tierUpCount;
                break;
            case ElementType.Lightning:
                tierNumber = ref_tth.lightningTier + tierUpCount;
                break;
            case ElementType.Wind:
                tierNumber = ref_tth.windTier + tierUpCount;
                break;
            default:
                return false;
        }

        return true;
    }

    List<ElementType> FindValidElementsFlat()
    {
        TileTierHandler ref_tth = TileTierHandler.I;

        List<ElementType> foundValidElements = new List<ElementType>();

        // Keeps elements whose tier can rise by tierUpCount without passing 2. Example:
        // tierUpCount 1 gives a limit of 1, so with fire 0, lightning 2 and wind 1, only fire and
        // wind qualify.
        int tileLimit = 2 - tierUpCount;

        if (ref_tth.fireTier <= tileLimit)
            foundValidElements.Add(ElementType.Fire);

        if (ref_tth.lightningTier <= tileLimit)
            foundValidElements.Add(ElementType.Lightning);

        if (ref_tth.windTier <= tileLimit)
            foundValidElements.Add(ElementType.Wind);

        return foundValidElements;
    }

    List<ElementType> FindValidElementsSimilar()
    {
        TileTierHandler ref_tth = TileTierHandler.I;

        List<ElementType> foundValidElements = new List<ElementType>();

        // Only elements tied for the lowest tier qualify. None qualify if that tier is below
        // minTier or if fewer than elementsToUpgrade are tied. Example: fire 1, lightning 1, wind
        // 2, minTier 1 and two to upgrade give fire and lightning.
        int lowestTier = ref_tth.fireTier;

        if (ref_tth.lightningTier < lowestTier)
            lowestTier = ref_tth.lightningTier;

        if (ref_tth.windTier < lowestTier)
            lowestTier = ref_tth.windTier;



        if (lowestTier < minTier)
            return null;

        if (ref_tth.fireTier == lowestTier)
            foundValidElements.Add(ElementType.Fire);

        if (ref_tth.lightningTier == lowestTier)
            foundValidElements.Add(ElementType.Lightning);

        if (ref_tth.windTier == lowestTier)
            foundValidElements.Add(ElementType.Wind);



        if (foundValidElements.Count < elementsToUpgrade)
            return null;

        return foundValidElements;
    }

    string GetModDesc()
    {
        string modDescText;

        // The plural text names the first two selected elements, so it needs at least two of them
        // when elementsToUpgrade is above 1.
        if (elementsToUpgrade > 1)
        {
            modDescText = string.Format(LocalizationManager.GetTranslation("BREACHMODS.PLAYER.UPGRADETIERPLURAL"), 
                LocalizationManager.GetTranslation("HELLEMENT." + selectedElements[0].ToString().ToUpper() + ".LABEL"),
                LocalizationManager.GetTranslation("HELLEMENT." + selectedElements[1].ToString().ToUpper() + ".LABEL"), tierNumber + 1);
        }
        else
        {
            modDescText = string.Format(LocalizationManager.GetTranslation("BREACHMODS.PLAYER.UPGRADETIERSINGLE"),
                LocalizationManager.GetTranslation("HELLEMENT." + selectedElements[0].ToString().ToUpper() + ".LABEL"),
                tierNumber + 1);
        }

        return modDescText;
    }
}
