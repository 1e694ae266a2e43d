/*
 * Defines a player event mod that, when applied, puts input into hellement-creation mode with its
 * configured hellement and tile selection settings. ModIsValid must run before ModDesc or title
 * lookup, because it may reroll selectedElementType, which both read. It also rejects the mod when
 * NonBlessed tile selection lacks enough qualifying grid tiles. A wrapping mod can impose the
 * element through SetSelectedHellement.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using I2.Loc;

[CreateAssetMenuAttribute(fileName = "Create Hellements", menuName = "Event Mods/Player/Create Hellements")]
public class CreateHellementsEventMod : PlayerEventMod
{
    public HellementSelectionType hellementSelectionType;
    public HellementSelectionType tileSelectionType;
    public int tileSelectionCount;
    public int tileTotalCount;

    [Space]
    public bool dontRandomizeElement;

    [Space]
    public ElementType selectedElementType;

    public override string ModDesc { get
        {
            // Summons x [Fire] Hellements on random host-less tiles (A)
            // Summons x [Fire] Hellements on x random host-less tiles (B)
            // Summons x random Hellements on x random host-less tiles (C)
            // Summons x random Hellements on x random tiles (D)

            string desc = "";

            // Each NonBlessed/Any pairing uses its own localization key. The NonBlessed hellement
            // variants also insert the translated HELLEMENT.<ELEMENT>.LABEL for
            // selectedElementType. Any other pairing returns the empty string.
            if (hellementSelectionType == HellementSelectionType.NonBlessed && tileSelectionType == HellementSelectionType.NonBlessed)
            {
                // tileSelectionCount fills both the first and third placeholders. tileTotalCount
                // appears in no description.
                desc = string.Format(LocalizationManager.GetTranslation("BREACHMODS.PLAYER.PLACEHELLEMENT.RANDOMNONBLESSED"), tileSelectionCount, LocalizationManager.GetTranslation("HELLEMENT." + selectedElementType.ToString().ToUpper() + ".LABEL"), tileSelectionCount);
            }
            else if (hellementSelectionType == HellementSelectionType.Any && tileSelectionType == HellementSelectionType.NonBlessed)
            {
                desc = string.Format(LocalizationManager.GetTranslation("BREACHMODS.PLAYER.PLACEHELLEMENT.ANYNONBLESSED"), tileSelectionCount, tileSelectionCount);
            }
            else if (hellementSelectionType == HellementSelectionType.NonBlessed && tileSelectionType == HellementSelectionType.Any)
            {
                desc = string.Format(LocalizationManager.GetTranslation("BREACHMODS.PLAYER.PLACEHELLEMENT.RANDOMANY"), tileSelectionCount, LocalizationManager.GetTranslation("HELLEMENT." + selectedElementType.ToString().ToUpper() + ".LABEL"), tileSelectionCount);
            }
            else if (hellementSelectionType == HellementSelectionType.Any && tileSelectionType == HellementSelectionType.Any)
            {
                desc = string.Format(LocalizationManager.GetTranslation("BREACHMODS.PLAYER.PLACEHELLEMENT.ANYANY"), tileSelectionCount);
            }

            return desc;
        } 
    }

    public override void ApplyPlayerMod()
    {        
        // The creation itself happens in the input state entered here. This method only hands over
        // the settings and then clears resettable.
        InputStateManager.EnterHellementCreation(hellementSelectionType, tileSelectionType, tileSelectionCount, tileTotalCount, selectedElementType);
        InputStateManager.resettable = false;
    }

    public override bool ModIsValid()
    {
        // If dontRandomizeElement is true it's meant to be determined via other mods, so don't change it here
        if (hellementSelectionType == HellementSelectionType.NonBlessed && !dontRandomizeElement)
        { selectedElementType = (ElementType)Random.Range(0, 3); }

        // Check for valid non-blessed tiles
        if (tileSelectionType == HellementSelectionType.NonBlessed && GetValidNonBlessedCount() < tileSelectionCount)
        {
            return false;
        }
        
        return true;
    }

    public void SetSelectedHellement(ElementType element)
    {
        selectedElementType = element;
    }

    /// <summary>
    /// Walks HexGrid.inst.grid and counts tiles that pass every exclusion test. It returns as soon
    /// as the count reaches 5, so the result ranges from 0 to 5.
    /// </summary>
    private int GetValidNonBlessedCount()
    {
        int currentCount = 0;
        foreach (KeyValuePair<CubeIndex, HexTile> kvp in HexGrid.inst.grid)
        {
            if (!kvp.Value.terrainData.isBase
              && !kvp.Value.terrainData.isSpawnPoint
              && !kvp.Value.isInactive
              && !kvp.Value.terrainData.isAirSpace
              && !kvp.Value.terrainData.isShrine
              && !kvp.Value.terrainData.isElemental
              && !kvp.Value.isBlessed)
            {
                currentCount++;
            }

            if (currentCount >= 5) // Don't need to count further
            { return currentCount; }
        }

        return currentCount;
    }
}
