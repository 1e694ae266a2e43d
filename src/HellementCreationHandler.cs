/*
 * Runs the hellement-creation step, in which the player marks tiles to receive elements and then
 * creates those hellements on confirmation. InitializeCreationState resets the per-round state and
 * opens the panel. Clicks arrive through HandleTileClick and, when the element is chosen per tile,
 * through HandleHellementSelection from a preview's picker. Chosen tiles live in selectedTiles,
 * their previews in tilePrevDict, and the order of choice in previousPickers, which caps how many
 * tiles stay selected by dropping the oldest. ConfirmSelection creates every chosen hellement, and
 * ExitState then clears everything, so InitializeCreationState must run again before the next
 * round.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using I2.Loc;
using UnityEngine;

public class HellementCreationHandler : MonoBehaviour
{
    /// <summary>
    /// Single shared instance set in Awake; the panel, the previews and the input state all reach
    /// the handler through it.
    /// </summary>
    public static HellementCreationHandler I;

    public MouseFollower follower;

    [Header("Prefabs")]
    public NewHellementPreview previewPf;

    [Header("References")]
    public HellementCreationPanel panel;

    [Header("Settings Picked By Event Mod")]
    public HellementSelectionType eleSelectType;
    public HellementSelectionType tileSelectType;
    public int tileSelectionCount;
    public int tileTotalCount;
    public ElementType selectedElementType;
    public MoveablePanel spiritPanel;

    /// <summary>
    /// Tiles the player has committed, each with its element. Its count against tileSelectionCount
    /// drives the panel text and the confirm button.
    /// </summary>
    public Dictionary<HexTile, ElementType> selectedTiles = new Dictionary<HexTile, ElementType>();
    public List<HexTile> validTiles = new List<HexTile>();

    public bool awaitingChoices = false;

    /// <summary>
    /// Preview shown on each tile: every committed one and, in per-tile element mode, the one tile
    /// whose picker is open.
    /// </summary>
    Dictionary<HexTile, NewHellementPreview> tilePrevDict = new Dictionary<HexTile, NewHellementPreview>();
    /// <summary>
    /// Tiles holding a spirit clone, gathered at round start; clicks on them are refused with a
    /// tooltip.
    /// </summary>
    List<HexTile> cloneTiles = new List<HexTile>();

    /// <summary>
    /// Selection order, oldest at index 0 and newest at the end, sized tileSelectionCount. Null
    /// slots sit at the front while fewer tiles are chosen.
    /// </summary>
    private NewHellementPreview[] previousPickers;
    /// <summary>
    /// Per element, the tower types already given that element this round. It stops the same tower
    /// type getting the same element twice while equilibrium is active.
    /// </summary>
    private Dictionary<ElementType, HashSet<TowerType>> equilibriumDict;

    private void Awake()
    {
        // A second handler destroys its own GameObject and leaves the first one in place.
        if(I != null)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            I = this;
        }
    }

    public void InitializeCreationState()
    {
        tilePrevDict.Clear();
        // Allocated here and nulled in ExitState, so the picker methods only work between
        // InitializeCreationState and ExitState.
        previousPickers = new NewHellementPreview[tileSelectionCount];

        CreateEquilibriumDict();
        GetCloneTiles();

        awaitingChoices = true;
        StartCoroutine(DisableSpiritPanel());

        panel.EnablePanel();
    }

    IEnumerator DisableSpiritPanel()
    {
        yield return new WaitForEndOfFrame();
        spiritPanel.AnimateOut();
    }

    public void HandleTileClick(HexTile tile)
    {
        // Other tile selection types ignore clicks here.
        if (tileSelectType == HellementSelectionType.Any || tileSelectType == HellementSelectionType.NonBlessed)
            HandleAnyTilesSelection(tile);
    }

    private void HandleAnyTilesSelection(HexTile tile)
    {
        //deacrtivat the cool tooltip
        CanvasPanelManager.I.botCenAbvUpgPanel.DeactivatePanel();

        // Inactive, elemental, air-space, base and spawn-point tiles are ignored silently, with no
        // tooltip.
        if (tile.terrainData.isElemental || tile.isInactive || tile.terrainData.isAirSpace || tile.terrainData.isBase || tile.terrainData.isSpawnPoint)
            return;

        if (tileSelectType == HellementSelectionType.NonBlessed && tile.isBlessed)
        {
            CanvasPanelManager.I.botCenAbvUpgPanel.FillPanelDesc("UI.TOOLTIPS.NONBLESSEDHELLEMENT", 3);
            return;
        }

        if (cloneTiles.Contains(tile))
        {
            CanvasPanelManager.I.botCenAbvUpgPanel.FillPanelDesc("UI.TOOLTIPS.CLONEHELLEMENTPLACEMENT", 4);
            return;
        }

        // Fixed-element mode: a click toggles the tile. It adds the tile with selectedElementType
        // or, if the tile is already chosen, hides its preview and removes it from the selection,
        // the order buffer and the preview map.
        if (eleSelectType == HellementSelectionType.Any)
        {
            if (selectedTiles.ContainsKey(tile))
            {
                tilePrevDict[tile].DisableSelection();
                UndoTile(tile);
                RemovePickerAt(tile);
                tilePrevDict.Remove(tile);
                return;
            }

            if (!CheckForEquilibrium(tile, selectedElementType))
            {
                return;
            }

            NewHellementPreview newPreview = previewPf.Get<NewHellementPreview>(true);
            newPreview.SetPreview(tile, selectedElementType);
            newPreview.EnableSelection(selectedElementType);
            // AddToDict runs before AddPreviousPicker, so when the buffer is full the new tile is
            // briefly one over the limit until the oldest is evicted.
            AddToDict(tile, selectedElementType);
            AddPreviousPicker(newPreview);
            tilePrevDict.Add(tile, newPreview);
        }
        else
        {
            // Per-tile element mode keeps only one uncommitted picker open. The loop hides and
            // drops every preview whose tile is not yet in selectedTiles. If that was the clicked
            // tile, previewStays turns false, so a second click on it just closes its picker.
            bool previewStays = true;
            List<HexTile> removeTiles = new List<HexTile>();
            foreach (KeyValuePair<HexTile, NewHellementPreview> valuePair in tilePrevDict)
            {
                if (!selectedTiles.ContainsKey(valuePair.Key))
                {
                    valuePair.Value.gameObject.SetActive(false);
                    removeTiles.Add(valuePair.Key);

                    if (valuePair.Key == tile) { previewStays = false; }
                }
            }

            // Removal happens after the loop because a Dictionary cannot be changed while it is
            // being enumerated.
            for (int i = 0; i < removeTiles.Count; i++)
            {
                tilePrevDict.Remove(removeTiles[i]);
            }

            // A committed tile keeps its preview through the cleanup above, so clicking it again
            // undoes the choice.
            if (selectedTiles.ContainsKey(tile))
            {
                tilePrevDict[tile].DisableSelection();
                UndoTile(tile);
                RemovePickerAt(tile);
                tilePrevDict.Remove(tile);
                return;
            }

            if (previewStays)
            {
                NewHellementPreview newPreview = previewPf.Get<NewHellementPreview>(true);
                newPreview.SetPreview(tile);
                newPreview.EnableHellementSelector();
                tilePrevDict.Add(tile, newPreview);
            }
        }
    }

    /// <summary>
    /// Called by a preview when the player picks an element on its open picker. If the equilibrium
    /// check refuses the choice, the picker stays open.
    /// </summary>
    public void HandleHellementSelection(HexTile tile, ElementType element, NewHellementPreview prev)
    {
        if (!CheckForEquilibrium(tile, element))
        {
            return;
        }

        prev.EnableSelection(element);
        AddToDict(tile, element);
        AddPreviousPicker(prev);
    }

    /// <summary>
    /// A tile already present is ignored, so a tile never holds two elements. Tiles with a building
    /// also record their tower type under the element for the equilibrium check.
    /// </summary>
    public void AddToDict(HexTile tile, ElementType elementType)
    {
        if (selectedTiles.ContainsKey(tile))
            return;

        CanvasPanelManager.I.botCenPanel.DeactivatePanel();

        selectedTiles.Add(tile, elementType);
        panel.SetPanelDesc();

        if (tile.buildingTile != null)
        {
            equilibriumDict[elementType].Add(tile.buildingTile.myTowerType);
        }
    }

    /// <summary>
    /// Pushes prev onto the end of the order buffer, shifting every entry one slot left. Example
    /// with three slots: [null, A, B] plus C gives [A, B, C]. Adding D then gives [B, C, D], and A,
    /// pushed out of slot 0, has its preview hidden and its tile undone.
    /// </summary>
    public void AddPreviousPicker(NewHellementPreview prev)
    {
        //bump the list and move each tile over if none null
        NewHellementPreview delPrev = previousPickers[0];
        previousPickers[0] = null;
        for (int i = 1; i < previousPickers.Length; i++)
        {
            previousPickers[i - 1] = previousPickers[i];
        }
        
        previousPickers[previousPickers.Length - 1] = prev;

        if (delPrev != null)
        {
            delPrev.DisableSelection();
            UndoTile(delPrev.myTile);
            tilePrevDict.Remove(delPrev.myTile);
        }
    }

    /// <summary>
    /// Clears the slot holding the tile's picker and shifts the earlier entries one slot right, so
    /// the nulls stay at the front. Example: [A, B, C] with B removed becomes [null, A, C]. If no
    /// slot matches, index stays 0 and nothing moves.
    /// </summary>
    public void RemovePickerAt(HexTile tile)
    {
        int index = 0;
        for(int i = 0; i < previousPickers.Length; i++)
        {
            if(previousPickers[i] != null && previousPickers[i].myTile == tile)
            {
                previousPickers[i] = null;
                index = i;
                break;
            }
        }

        //update
        while(index > 0)
        {
            index--;
            previousPickers[index +1] = previousPickers[index];
            previousPickers[index] = null;
        }
    }

    public event System.Action onConfirmSelection;

    /// <summary>
    /// Each committed tile gets its hellement, a creation sound chosen by element, and its entrance
    /// effect. The event then lets every preview hide itself before ExitState clears the state.
    /// </summary>
    public void ConfirmSelection()
    {
        foreach (KeyValuePair<HexTile, ElementType> pair in selectedTiles)
        {
            HellementCreator.CreateHellement(pair.Key, pair.Value);

            string sound = "";
            switch (pair.Value)
            {
                case ElementType.Fire:
                    sound = "Create Fire";
                    break;
                case ElementType.Lightning:
                    sound = "Create Lightning";
                    break;
                case ElementType.Wind:
                    sound = "Create Wind";
                    break;
            }
            MasterAudio.PlaySoundAndForget(sound);

            pair.Key.moveEffect.PlayEntrance();
        }
        onConfirmSelection?.Invoke();
        ExitState();
    }

    public void UndoTile(HexTile tile)
    {
        // Undoing a tile that was never chosen only logs an error.
        if (!selectedTiles.ContainsKey(tile))
        {
            Debug.LogError("Error: attempting to undo a tile not on the dictionary");
            return;
        }

        ElementType type = selectedTiles[tile];
        if (tile.buildingTile != null)
        {
            // Mirrors AddToDict so the tower type can take this element again.
            equilibriumDict[type].Remove(tile.buildingTile.myTowerType);
        }

        selectedTiles.Remove(tile);
        panel.SetPanelDesc();
    }

    private void GetCloneTiles()
    {
        cloneTiles.Clear();

        // A tile is kept only when one of its own building's clones reports that same tile as its
        // myTile.
        foreach (KeyValuePair<CubeIndex, HexTile> pair in HexGrid.inst.grid)
        {
            HexTile tile = pair.Value;
            if (tile.buildingTile != null && tile.buildingTile.upgradeHandler.cloneHandler != null && tile.buildingTile.upgradeHandler.cloneHandler.clones.Count > 0)
            {
                List<SpiritClone> clones = tile.buildingTile.upgradeHandler.cloneHandler.clones;
                for(int i = 0; i < clones.Count; i++)
                {
                    if(clones[i].myTile == pair.Value)
                    {
                        cloneTiles.Add(clones[i].myTile);
                    }
                }
            }
        }
    }

    private void ExitState()
    {
        CanvasPanelManager.I.hellementBonusPanel.DisablePanel();
        CanvasPanelManager.I.botCenPanel.DeactivatePanel();

        selectedTiles.Clear();
        validTiles.Clear();
        cloneTiles.Clear();
        previousPickers = null;

        spiritPanel.AnimateIn();
        tilePrevDict.Clear();

        awaitingChoices = false;
        equilibriumDict = null;

        // Marks the input state as resettable and resets it, handing input back once the creation
        // step ends.
        InputStateManager.resettable = true;
        InputStateManager.ResetState();
    }

    /// <summary>
    /// The choice is allowed whenever equilibrium is off or the tile has no building. Otherwise
    /// EquilibriumManager must accept the tower type for the element, and the tower type must not
    /// already hold that element this round. A refusal shows a localized error naming the
    /// lower-cased label of the tile's terrain element.
    /// </summary>
    private bool CheckForEquilibrium(HexTile tile, ElementType elementType)
    {
        if (!EquilibriumManager.I.isInEquilibrium)
            return true;

        BuildingTile building = tile.buildingTile;
        if (building == null)
            return true;

        TowerType type = building.myTowerType;
        if(EquilibriumManager.I.IsValidPlacement(type, elementType) && !equilibriumDict[elementType].Contains(type))
            return true;

        string equilibriumMessage = string.Format(LocalizationManager.GetTranslation("UI.TOOLTIPS.EQUILIBRIUMERROR"),
            LocalizationManager.GetTranslation("HELLEMENT." + tile.terrainData.elementType.ToString().ToUpper() + ".LABEL").ToLower());
        CanvasPanelManager.I.botCenPanel.FillPanelDesc(equilibriumMessage, 5, false);
        return false;
    }

    /// <summary>
    /// Fresh empty sets for Fire, Lightning and Wind, the elements whose tower types are tracked.
    /// </summary>
    private void CreateEquilibriumDict()
    {
        Dictionary<ElementType, HashSet<TowerType>> dict = new Dictionary<ElementType, HashSet<TowerType>>();
        dict.Add(ElementType.Fire, new HashSet<TowerType>());
        dict.Add(ElementType.Lightning, new HashSet<TowerType>());
        dict.Add(ElementType.Wind, new HashSet<TowerType>());

        equilibriumDict = dict;
    }
}
