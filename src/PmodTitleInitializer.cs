/*
 * Holds inspector-assigned title and sprite pairs and picks one for an event's list of player
 * mods, writing it onto the first mod in the list. InitializeModTitles chooses a handler by the
 * type of mods[0]. Most handlers first assign a single-mod title and then, if a second mod exists
 * and a matching pair title is found, overwrite it with that combined title. For an
 * UpgradeAndPlaceElement, its inner upgrade and placement mods are spliced in behind it, so the
 * upgrade handler treats them as primary and partner. Element choices come from the mods' current
 * fields, so any random rolls in ModIsValid must already have happened.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "New PMod Title Initializer", menuName = "Player Mod Collection/Title Initializer")]
public class PmodTitleInitializer : ScriptableObject
{
    /// <summary>
    /// A title and sprite that SetTitle copies as a pair onto a mod's myModTitle and myModSprite.
    /// </summary>
    [System.Serializable]
    public class TitleSet
    {
        public string title;
        public Sprite sprite;
    }

    /// <summary>
    /// Set whenever a GetSoulsEventMod leads the list. It remains the final title when no second
    /// mod yields a pairing.
    /// </summary>
    public TitleSet onlySouls;
    /// <summary>
    /// Chosen only when blessings follow souls. A list led by blessings with souls second has no
    /// pairing branch, so it keeps onlyBlessings.
    /// </summary>
    public TitleSet soulsAndBlessings;

    [Header("Tier Upgrades Flat")]
    public TitleSet soulsAndFireUp1;
    public TitleSet soulsAndFireUp2;
    public TitleSet soulsAndLightningUp1;
    public TitleSet soulsAndLightningUp2;
    public TitleSet soulsAndWindUp1;
    public TitleSet soulsAndWindUp2;
    [Header("Tier Upgrades Flat")]
    public TitleSet soulsAndFireLightningUp;
    public TitleSet soulsAndFireWindUp;
    public TitleSet soulsAndLightningWindUp;

    [Header("Placements - Random Helle/Random Tile")]
    public TitleSet soulsAndRandomFireRandomTile;
    public TitleSet soulsAndRandomLightningRandomTile;
    public TitleSet soulsAndRandomWindRandomTile;

    [Header("Placements - Random Helle/Any Tile")]
    public TitleSet soulsAndRandomFireAnyTile;
    public TitleSet soulsAndRandomLightningAnyTile;
    public TitleSet soulsAndRandomWindAnyTile;

    [Header("Placements - Any Helle/Random Tile")]
    public TitleSet soulsAndAnyHelleRandomTile;

    [Header("Placements - Any Helle/Any Tile")]
    public TitleSet soulsAndAnyHelleAnyTile;

    /// <summary>
    /// Set whenever a GetBlessingsEventMod leads the list, and kept when the second mod is souls or
    /// matches no pairing.
    /// </summary>
    public TitleSet onlyBlessings;

    [Header("Tier Upgrades Flat")]
    public TitleSet blessingsAndFireUp1;
    public TitleSet blessingsAndFireUp2;
    public TitleSet blessingsAndLightningUp1;
    public TitleSet blessingsAndLightningUp2;
    public TitleSet blessingsAndWindUp1;
    public TitleSet blessingsAndWindUp2;
    [Header("Tier Upgrades Flat")]
    public TitleSet blessingsAndFireLightningUp;
    public TitleSet blessingsAndFireWindUp;
    public TitleSet blessingsAndLightningWindUp;

    [Header("Placements - Random Helle/Random Tile")]
    public TitleSet blessingsAndRandomFireRandomTile;
    public TitleSet blessingsAndRandomLightningRandomTile;
    public TitleSet blessingsAndRandomWindRandomTile;

    [Header("Placements - Random Helle/Any Tile")]
    public TitleSet blessingsAndRandomFireAnyTile;
    public TitleSet blessingsAndRandomLightningAnyTile;
    public TitleSet blessingsAndRandomWindAnyTile;

    [Header("Placements - Any Helle/Random Tile")]
    public TitleSet blessingsAndAnyHelleRandomTile;

    [Header("Placements - Any Helle/Any Tile")]
    public TitleSet blessingsAndAnyHelleAnyTile;

    /// <summary>
    /// Upgrade-only titles set by SetUpgradeTier before any pairing. They stay when the list has
    /// one mod or the partner matches nothing.
    /// </summary>
    public TitleSet fireUp1;
    public TitleSet fireUp2;
    public TitleSet lightningUp1;
    public TitleSet lightningUp2;
    public TitleSet windUp1;
    public TitleSet windUp2;
    public TitleSet fireLightningUp;
    public TitleSet fireWindUp;
    public TitleSet lightningWindUp;

    [Header("Placements - Random Helle/Random Tile")]
    public TitleSet upgrade1AndRandomFireRandomTile;
    public TitleSet upgrade2AndRandomFireRandomTile;
    public TitleSet upgrade1AndRandomLightningRandomTile;
    public TitleSet upgrade2AndRandomLightningRandomTile;
    public TitleSet upgrade1AndRandomWindRandomTile;
    public TitleSet upgrade2AndRandomWindRandomTile;

    [Header("Placements - Random Helle/Any Tile")]
    public TitleSet upgrade1AndRandomFireAnyTile;
    public TitleSet upgrade2AndRandomFireAnyTile;
    public TitleSet upgrade1AndRandomLightningAnyTile;
    public TitleSet upgrade2AndRandomLightningAnyTile;
    public TitleSet upgrade1AndRandomWindAnyTile;
    public TitleSet upgrade2AndRandomWindAnyTile;

    [Header("Random Helle/Random Tile")]
    public TitleSet placeRandomFireRandomTile;
    public TitleSet placeRandomLightningRandomTile;
    public TitleSet placeRandomWindRandomTile;

    [Header("Random Helle/Any Tile")]
    public TitleSet placeRandomFireAnyTile;
    public TitleSet placeRandomLightningAnyTile;
    public TitleSet placeRandomWindAnyTile;

    [Header("Any Helle/Random Tile")]
    public TitleSet placeAnyHelleRandomTile;

    [Header("Any Helle/Any Tile")]
    public TitleSet placeAnyHelleAnyTile;

    /// <summary>
    /// mods must be non-empty because mods[0] is read first; an empty list throws
    /// ArgumentOutOfRangeException. A leading mod of any type not tested here gets no title. Order
    /// matters: the first mod is the one titled and decides the handler.
    /// </summary>
    public void InitializeModTitles(List<PlayerEventMod> mods)
    {
        //One mod cases        
        if (mods[0] is GetSoulsEventMod)
        {
            SetSecondarySouls(mods);
        }
        else if (mods[0] is GetBlessingsEventMod)
        {
            SetSecondaryBlessings(mods);
        }
        else if (mods[0] is UpgradeElementTier)
        {
            SetUpgradeTier(mods);
        }
        else if (mods[0] is CreateHellementsEventMod)
        {
            SetPlacement(mods);
        }
        else if (mods[0] is UpgradeAndPlaceElement upgradeAndPlace)
        {
            // Combine the mods in to one list
            List<PlayerEventMod> combinedMods = new List<PlayerEventMod>();
            // The resulting order is [wrapper, upgradeMod, placementMod, mods[1], ...].
            // SetUpgradeTier with combined true reads the upgrade at index 1 and the partner at
            // index 2, while writing titles onto the wrapper at index 0.
            combinedMods.Add(upgradeAndPlace);
            combinedMods.Add(upgradeAndPlace.upgradeMod);
            combinedMods.Add(upgradeAndPlace.placementMod);

            // Later mods are appended after the inner pair. With combined true, SetUpgradeTier
            // reads no further than index 2, so they do not affect the title.
            if (mods.Count > 1)
            {
                for (int i = 1; i < mods.Count; i++)
                {
                    combinedMods.Add(mods[i]);
                }
            }
            SetUpgradeTier(combinedMods, combined: true);
        }
        
        return;
    }

    /// <summary>
    /// A null set is ignored, leaving the mod's current title and sprite. The handlers rely on
    /// this: an unmatched pairing passes null and keeps the single-mod title assigned earlier.
    /// </summary>
    private void SetTitle(PlayerEventMod mod, TitleSet set)
    {
        if (set == null) { return; }

        mod.myModTitle = set.title;
        mod.myModSprite = set.sprite;
    }

    private void SetSecondarySouls(List<PlayerEventMod> mods)
    {
        PlayerEventMod primaryMod = mods[0];
        // Assigned first as the default; a matching pair title below replaces it on the same mod.
        SetTitle(mods[0], onlySouls);

        if (mods.Count == 1)
        { return; }

        // Only the second entry is examined; mods after index 1 never influence the title.
        PlayerEventMod secondaryMod = mods[1];

        //Casting
        TitleSet secondarySelection = null;
        if (secondaryMod is GetBlessingsEventMod)
        {
            secondarySelection = soulsAndBlessings;
        }
        else if (secondaryMod is UpgradeElementTier upgradeMod)
        {
            // Single element upgrades
            if (upgradeMod.upgradeMode == UpgradeElementTier.UpgradeMode.Flat)
            {
                // tierUpCount values other than 1 or 2 match neither branch, leaving onlySouls in
                // place.
                if (upgradeMod.tierUpCount == 1)
                {
                    // Flat upgrades are titled by their first selected element alone; an empty
                    // selectedElements list would throw here. Elements other than the three cases
                    // leave the selection null.
                    switch (upgradeMod.selectedElements[0])
                    {
                        case ElementType.Fire:
                            secondarySelection = soulsAndFireUp1; break;
                        case ElementType.Lightning:
                            secondarySelection = soulsAndLightningUp1; break;
                        case ElementType.Wind:
                            secondarySelection = soulsAndWindUp1; break;
                    }
                }
                else if (upgradeMod.tierUpCount == 2)
                {
                    switch (upgradeMod.selectedElements[0])
                    {
                        case ElementType.Fire:
                            secondarySelection = soulsAndFireUp2; break;
                        case ElementType.Lightning:
                            secondarySelection = soulsAndLightningUp2; break;
                        case ElementType.Wind:
                            secondarySelection = soulsAndWindUp2; break;
                    }
                }


            }
            // Multi element upgrades
            else if (upgradeMod.upgradeMode == UpgradeElementTier.UpgradeMode.SetMultipleEquivalent)
            {
                List<ElementType> upgradeElements = upgradeMod.selectedElements;

                // Pairs are tested in the order Fire+Lightning, Fire+Wind, Lightning+Wind. For
                // example, a list holding all three elements gets the Fire+Lightning title, and a
                // list with only one element gets none.
                if (upgradeElements.Contains(ElementType.Fire) && upgradeElements.Contains(ElementType.Lightning))
                {
                    secondarySelection = soulsAndFireLightningUp;
                }
                else if (upgradeMod.selectedElements.Contains(ElementType.Fire) && 
                    upgradeElements.Contains(ElementType.Wind))
                {
                    secondarySelection = soulsAndFireWindUp;
                }
                else if (upgradeMod.selectedElements.Contains(ElementType.Lightning) && 
                    upgradeElements.Contains(ElementType.Wind))
                {
                    secondarySelection = soulsAndLightningWindUp;
                }
            }
        }
        else if (secondaryMod is CreateHellementsEventMod placeHellementMod)
        {
            // Element-specific pair titles apply only to a NonBlessed hellement. Its element is
            // whatever selectedElementType holds after ModIsValid's possible reroll.
            if (placeHellementMod.hellementSelectionType == HellementSelectionType.NonBlessed)
            {
                if (placeHellementMod.tileSelectionType == HellementSelectionType.NonBlessed)
                {
                    switch (placeHellementMod.selectedElementType)
                    {
                        case ElementType.Fire:
                            secondarySelection = soulsAndRandomFireRandomTile; break;
                        case ElementType.Lightning:
                            secondarySelection = soulsAndRandomLightningRandomTile; break;
                        case ElementType.Wind:
                            secondarySelection = soulsAndRandomWindRandomTile; break;
                    }
                }
                else if (placeHellementMod.tileSelectionType == HellementSelectionType.Any)
                {
                    switch (placeHellementMod.selectedElementType)
                    {
                        case ElementType.Fire:
                            secondarySelection = soulsAndRandomFireAnyTile; break;
                        case ElementType.Lightning:
                            secondarySelection = soulsAndRandomLightningAnyTile; break;
                        case ElementType.Wind:
                            secondarySelection = soulsAndRandomWindAnyTile; break;
                    }
                }
            }
            else if (placeHellementMod.hellementSelectionType == HellementSelectionType.Any)
            {
                // With an Any hellement the element is not fixed, so only the tile selection type
                // picks the title.
                if (placeHellementMod.tileSelectionType == HellementSelectionType.NonBlessed)
                {
                    secondarySelection = soulsAndAnyHelleRandomTile;
                }
                else if (placeHellementMod.tileSelectionType == HellementSelectionType.Any)
                {
                    secondarySelection = soulsAndAnyHelleAnyTile;
                }
            }
        }

        // Set the output
        SetTitle(primaryMod, secondarySelection);
    }
    
    /// <summary>
    /// Mirrors SetSecondarySouls using the blessings titles. No branch handles a GetSoulsEventMod
    /// partner, so blessings followed by souls keeps onlyBlessings.
    /// </summary>
    private void SetSecondaryBlessings(List<PlayerEventMod> mods)
    {
        // Get the event that is getting blessings
        PlayerEventMod primaryMod = mods[0];
        SetTitle(mods[0], onlyBlessings);

        if (mods.Count == 1)
        {
            return; 
        }

        PlayerEventMod secondaryMod = mods[1];

        //Casting
        TitleSet secondarySelection = null;
        if (secondaryMod is UpgradeElementTier upgradeMod)
        {
            // Single element upgrades
            if (upgradeMod.upgradeMode == UpgradeElementTier.UpgradeMode.Flat)
            {
                // As in the souls version, only tierUpCount 1 or 2 selects a title, and only
                // selectedElements[0] is consulted.
                if (upgradeMod.tierUpCount == 1)
                {
                    switch (upgradeMod.selectedElements[0])
                    {
                        case ElementType.Fire:
                            secondarySelection = blessingsAndFireUp1; break;
                        case ElementType.Lightning:
                            secondarySelection = blessingsAndLightningUp1; break;
                        case ElementType.Wind:
                            secondarySelection = blessingsAndWindUp1; break;
                    }
                }
                else if (upgradeMod.tierUpCount == 2)
                {
                    switch (upgradeMod.selectedElements[0])
                    {
                        case ElementType.Fire:
                            secondarySelection = blessingsAndFireUp2; break;
                        case ElementType.Lightning:
                            secondarySelection = blessingsAndLightningUp2; break;
                        case ElementType.Wind:
                            secondarySelection = blessingsAndWindUp2; break;
                    }
                }
            }
            // Multi element upgrades
            else if (upgradeMod.upgradeMode == UpgradeElementTier.UpgradeMode.SetMultipleEquivalent)
            {
                List<ElementType> upgradeElements = upgradeMod.selectedElements;

                // Same pair priority as the souls version: Fire+Lightning wins when all three
                // elements are present.
                if (upgradeElements.Contains(ElementType.Fire) && upgradeElements.Contains(ElementType.Lightning))
                {
                    secondarySelection = blessingsAndFireLightningUp;
                }
                else if (upgradeMod.selectedElements.Contains(ElementType.Fire) &&
                    upgradeElements.Contains(ElementType.Wind))
                {
                    secondarySelection = blessingsAndFireWindUp;
                }
                else if (upgradeMod.selectedElements.Contains(ElementType.Lightning) &&
                    upgradeElements.Contains(ElementType.Wind))
                {
                    secondarySelection = blessingsAndLightningWindUp;
                }
            }
        }
        else if (secondaryMod is CreateHellementsEventMod placeHellementMod)
        {
            // Placement partners follow the same NonBlessed/Any split as in SetSecondarySouls,
            // with blessings titles.
            if (placeHellementMod.hellementSelectionType == HellementSelectionType.NonBlessed)
            {
                if (placeHellementMod.tileSelectionType == HellementSelectionType.NonBlessed)
                {
                    switch (placeHellementMod.selectedElementType)
                    {
                        case ElementType.Fire:
                            secondarySelection = blessingsAndRandomFireRandomTile; break;
                        case ElementType.Lightning:
                            secondarySelection = blessingsAndRandomLightningRandomTile; break;
                        case ElementType.Wind:
                            secondarySelection = blessingsAndRandomWindRandomTile; break;
                    }
                }
                else if (placeHellementMod.tileSelectionType == HellementSelectionType.Any)
                {
                    switch (placeHellementMod.selectedElementType)
                    {
                        case ElementType.Fire:
                            secondarySelection = blessingsAndRandomFireAnyTile; break;
                        case ElementType.Lightning:
                            secondarySelection = blessingsAndRandomLightningAnyTile; break;
                        case ElementType.Wind:
                            secondarySelection = blessingsAndRandomWindAnyTile; break;
                    }
                }
            }
            else if (placeHellementMod.hellementSelectionType == HellementSelectionType.Any)
            {
                if (placeHellementMod.tileSelectionType == HellementSelectionType.NonBlessed)
                {
                    secondarySelection = blessingsAndAnyHelleRandomTile;
                }
                else if (placeHellementMod.tileSelectionType == HellementSelectionType.Any)
                {
                    secondarySelection = blessingsAndAnyHelleAnyTile;
                }
            }
        }

        // Set the output
        SetTitle(primaryMod, secondarySelection); 
    }

    /// <summary>
    /// With combined false, mods[0] is both the upgrade and the title holder, and mods[1] is the
    /// partner. With combined true, mods[0] is the wrapper that receives titles, mods[1] is the
    /// upgrade and mods[2] is the partner. Trace for [wrapper, upgrade, placement]: modIndex starts
    /// at 1 and reads the upgrade, then the pre-increment later reads the placement at 2.
    /// </summary>
    private void SetUpgradeTier(List<PlayerEventMod> mods, bool combined = false)
    {
        int modIndex = 0;

        if (combined) modIndex++;

        PlayerEventMod primaryMod = mods[0];
        UpgradeElementTier primarySelection;
        if (!combined)
        {
            primarySelection = mods[0] as UpgradeElementTier;
        }
        else
        {
            // Precondition: the entry at modIndex is an UpgradeElementTier, which
            // InitializeModTitles ensures through its type checks. Otherwise the as-cast yields
            // null.
            primarySelection = mods[modIndex] as UpgradeElementTier;
        }


        // Single element upgrades
        if (primarySelection.upgradeMode == UpgradeElementTier.UpgradeMode.Flat)
        {
            // Flat upgrades with tierUpCount outside 1 and 2 get no upgrade-only title here, so
            // the mod's existing title stays unless a pairing below sets one.
            if (primarySelection.tierUpCount == 1)
            {
                switch (primarySelection.selectedElements[0])
                {
                    case ElementType.Fire:
                        SetTitle(primaryMod, fireUp1);
                        break;
                    case ElementType.Lightning:
                        SetTitle(primaryMod, lightningUp1);
                        break;
                    case ElementType.Wind:
                        SetTitle(primaryMod, windUp1);
                        break;
                }
            }
            else if (primarySelection.tierUpCount == 2)
            {
                switch (primarySelection.selectedElements[0])
                {
                    case ElementType.Fire:
                        SetTitle(primaryMod, fireUp2);
                        break;
                    case ElementType.Lightning:
                        SetTitle(primaryMod, lightningUp2);
                        break;
                    case ElementType.Wind:
                        SetTitle(primaryMod, windUp2);
                        break;
                }
            }
        }
        // Multi element upgrades
        else if (primarySelection.upgradeMode == UpgradeElementTier.UpgradeMode.SetMultipleEquivalent)
        {
            List<ElementType> upgradeElements = primarySelection.selectedElements;

            // Same pair priority as the other handlers: Fire+Lightning first, so a three-element
            // list takes fireLightningUp.
            if (upgradeElements.Contains(ElementType.Fire) && upgradeElements.Contains(ElementType.Lightning))
            {
                SetTitle(primaryMod, fireLightningUp);
            }
            else if (upgradeElements.Contains(ElementType.Fire) && upgradeElements.Contains(ElementType.Wind))
            {
                SetTitle(primaryMod, fireWindUp);
            }
            else if (upgradeElements.Contains(ElementType.Lightning) && upgradeElements.Contains(ElementType.Wind))
            {
                SetTitle(primaryMod, lightningWindUp);
            }
        }


        //Unless this is a double mod event, it doesn't have a combined title, so return here
        if (mods.Count == 1)
        { return; }
        
        // Pre-increment moves to the entry after the upgrade: index 1 normally, index 2 in the
        // combined list. The combined list always holds at least three entries, so the single-mod
        // return above never ends that case early.
        PlayerEventMod secondaryMod = mods[++modIndex];

        TitleSet secondarySelection = null;

        // Check for a placement eventmod that follows an Upgrade
        if (secondaryMod is CreateHellementsEventMod placeHellementMod)
        {            
            // Only a NonBlessed hellement selects a pair title here. A placement with an Any
            // hellement leaves the upgrade-only title.
            if (placeHellementMod.hellementSelectionType == HellementSelectionType.NonBlessed)
            {
                if (placeHellementMod.tileSelectionType == HellementSelectionType.NonBlessed)
                {
                    // The element comes from the upgrade's first selected element, not the
                    // placement's selectedElementType. UpgradeAndPlaceElement's ModIsValid makes
                    // the two equal. tierUpCount other than 1 or 2 leaves the selection null.
                    switch (primarySelection.selectedElements[0])
                    {
                        case ElementType.Fire:
                            if (primarySelection.tierUpCount == 1)
                                secondarySelection = upgrade1AndRandomFireRandomTile;
                            else if (primarySelection.tierUpCount == 2)
                                secondarySelection = upgrade2AndRandomFireRandomTile;
                            break;
                        case ElementType.Lightning:
                            if (primarySelection.tierUpCount == 1)
                                secondarySelection = upgrade1AndRandomLightningRandomTile;
                            else if (primarySelection.tierUpCount == 2)
                                secondarySelection = upgrade2AndRandomLightningRandomTile;
                            break;
                        case ElementType.Wind:
                            if (primarySelection.tierUpCount == 1)
                                secondarySelection = upgrade1AndRandomWindRandomTile;
                            else if (primarySelection.tierUpCount == 2)
                                secondarySelection = upgrade2AndRandomWindRandomTile;
                            break;
                    }
                }
                else if (placeHellementMod.tileSelectionType == HellementSelectionType.Any)
                {
                    switch (primarySelection.selectedElements[0])
                    {
                        case ElementType.Fire:
                            if (primarySelection.tierUpCount == 1)
                                secondarySelection = upgrade1AndRandomFireAnyTile;
                            else if (primarySelection.tierUpCount == 2)
                                secondarySelection = upgrade2AndRandomFireAnyTile;
                            break;
                        case ElementType.Lightning:
                            if (primarySelection.tierUpCount == 1)
                                secondarySelection = upgrade1AndRandomLightningAnyTile;
                            else if (primarySelection.tierUpCount == 2)
                                secondarySelection = upgrade2AndRandomLightningAnyTile;
                            break;
                        case ElementType.Wind:
                            if (primarySelection.tierUpCount == 1)
                                secondarySelection = upgrade1AndRandomWindAnyTile;
                            else if (primarySelection.tierUpCount == 2)
                                secondarySelection = upgrade2AndRandomWindAnyTile;
                            break;
                    }
                }
            }
        }
        // Check for a reward eventmod that follows
        else if (secondaryMod is GetSoulsEventMod)
        {
            // A SetMultipleEquivalent upgrade is titled by its element pair. Every other mode
            // falls to the switch below.
            if (primarySelection.upgradeMode == UpgradeElementTier.UpgradeMode.SetMultipleEquivalent)
            {
                if (primarySelection.selectedElements.Contains(ElementType.Fire) && primarySelection.selectedElements.Contains(ElementType.Lightning))
                    secondarySelection = soulsAndFireLightningUp;
                else if (primarySelection.selectedElements.Contains(ElementType.Fire) && primarySelection.selectedElements.Contains(ElementType.Wind))
                    secondarySelection = soulsAndFireWindUp;
                else if (primarySelection.selectedElements.Contains(ElementType.Lightning) && primarySelection.selectedElements.Contains(ElementType.Wind))
                    secondarySelection = soulsAndLightningWindUp;
            }
            else
            {
                // Unlike the Flat switch above, this treats every tierUpCount other than 2 as 1.
                // For example, a Fire upgrade with tierUpCount 3 followed by souls gets
                // soulsAndFireUp1.
                switch (primarySelection.selectedElements[0])
                {
                    case ElementType.Fire:
                        secondarySelection = primarySelection.tierUpCount == 2 ? soulsAndFireUp2 : soulsAndFireUp1; break;
                    case ElementType.Lightning:
                        secondarySelection = primarySelection.tierUpCount == 2 ? soulsAndLightningUp2 : soulsAndLightningUp1; break;
                    case ElementType.Wind:
                        secondarySelection = primarySelection.tierUpCount == 2 ? soulsAndWindUp2 : soulsAndWindUp1; break;
                }
            }
        }
        else if (secondaryMod is GetBlessingsEventMod)
        {
            // Same mapping as the souls branch, using the blessings titles.
            if (primarySelection.upgradeMode == UpgradeElementTier.UpgradeMode.SetMultipleEquivalent)
            {
                if (primarySelection.selectedElements.Contains(ElementType.Fire) && primarySelection.selectedElements.Contains(ElementType.Lightning))
                    secondarySelection = blessingsAndFireLightningUp;
                else if (primarySelection.selectedElements.Contains(ElementType.Fire) && primarySelection.selectedElements.Contains(ElementType.Wind))
                    secondarySelection = blessingsAndFireWindUp;
                else if (primarySelection.selectedElements.Contains(ElementType.Lightning) && primarySelection.selectedElements.Contains(ElementType.Wind))
                    secondarySelection = blessingsAndLightningWindUp;
            }
            else
            {
                switch (primarySelection.selectedElements[0])
                {
                    case ElementType.Fire:
                        secondarySelection = primarySelection.tierUpCount == 2 ? blessingsAndFireUp2 : blessingsAndFireUp1; break;
                    case ElementType.Lightning:
                        secondarySelection = primarySelection.tierUpCount == 2 ? blessingsAndLightningUp2 : blessingsAndLightningUp1; break;
                    case ElementType.Wind:
                        secondarySelection = primarySelection.tierUpCount == 2 ? blessingsAndWindUp2 : blessingsAndWindUp1; break;
                }
            }
        }

        // Null when the partner is another type or no case matched. SetTitle then ignores it,
        // keeping the upgrade-only title.
        SetTitle(primaryMod, secondarySelection);
    }

    /// <summary>
    /// A placement leading the list gets only a placement-only title; no second mod is read, so no
    /// pair title is possible. No default is assigned beforehand, so an unmatched combination
    /// leaves the mod's title unchanged.
    /// </summary>
    private void SetPlacement(List<PlayerEventMod> mods)
    {
        PlayerEventMod primaryMod = mods[0];
        CreateHellementsEventMod primarySelection = mods[0] as CreateHellementsEventMod;

        TitleSet secondarySelection = null;

        if (primarySelection.hellementSelectionType == HellementSelectionType.NonBlessed)
        {
            if (primarySelection.tileSelectionType == HellementSelectionType.NonBlessed)
            {
                // Element-specific titles only for a NonBlessed hellement. selectedElementType
                // values other than the three cases leave the selection null.
                switch (primarySelection.selectedElementType)
                {
                    case ElementType.Fire:
                        secondarySelection = placeRandomFireRandomTile;
                        break;
                    case ElementType.Lightning:
                        secondarySelection = placeRandomLightningRandomTile;
                        break;
                    case ElementType.Wind:
                        secondarySelection = placeRandomWindRandomTile;
                        break;
                }
            }
            else if (primarySelection.tileSelectionType == HellementSelectionType.Any)
            {
                switch (primarySelection.selectedElementType)
                {
                    case ElementType.Fire:
                        secondarySelection = placeRandomFireAnyTile;
                        break;
                    case ElementType.Lightning:
                        secondarySelection = placeRandomLightningAnyTile;
                        break;
                    case ElementType.Wind:
                        secondarySelection = placeRandomWindAnyTile;
                        break;
                }
            }
        }
        else if (primarySelection.hellementSelectionType == HellementSelectionType.Any)
        {
            // An Any hellement has no fixed element, so the tile selection type alone decides.
            if (primarySelection.tileSelectionType == HellementSelectionType.NonBlessed)
            {
                secondarySelection = placeAnyHelleRandomTile;
            }
            else if (primarySelection.tileSelectionType == HellementSelectionType.Any)
            {
                secondarySelection = placeAnyHelleAnyTile;
            }
        }

        SetTitle(primaryMod, secondarySelection);
    }
}
