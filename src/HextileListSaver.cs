/*
 * Lets a user build a set of hex tiles by clicking while the input state is HextileSavingState,
 * which BeginSaverMode switches to. Each click toggles a tile in or out of the set. The tiles,
 * their cube indices and one spawned marker per tile are kept in step across two lists and one
 * dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HextileListSaver : MonoBehaviour
{
    public GameObject hexObj;
    
    public List<HexTile> tiles;

    private Dictionary<HexTile, GameObject> visualizerDict = new Dictionary<HexTile, GameObject>();
    
    
    public List<CubeIndex> cubeIndeces;

    public static HextileListSaver I;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
    }

    public void BeginSaverMode()
    {
        InputStateManager.SwitchStateTo(InputStateManager.hextileSavingState);
    }
    
    public void HandleClick(HexTile tile)
    {
        // This Contains check guards the dictionary: a tile is never added twice, so
        // visualizerDict.Add never meets a duplicate key.
        if (tiles.Contains(tile))
        {
            RemoveTile(tile);
        }
        else
        {
            AddTile(tile);
        }
    }

    private void AddTile(HexTile tile)
    {
        tiles.Add(tile);
        cubeIndeces.Add(tile.index);

        GameObject hex = Instantiate(hexObj);
        hex.transform.position = tile.transform.position;
        visualizerDict.Add(tile, hex);
    }
    private void RemoveTile(HexTile tile)
    {
        tiles.Remove(tile);
        // Removes only the first equal index.
        cubeIndeces.Remove(tile.index);
        
        Destroy(visualizerDict[tile]);
        visualizerDict.Remove(tile);
    }
    
    public void ClearAll()
    {
        // Each tile's marker is destroyed before the lists are cleared. The final dictionary Clear
        // covers any entry that is still left.
        for (int i = 0; i < tiles.Count; i++)
        {
            Destroy(visualizerDict[tiles[i]]);
            visualizerDict.Remove(tiles[i]);
        }
        
        tiles.Clear();
        cubeIndeces.Clear();
        visualizerDict.Clear();
    }
}

/// <summary>
/// This input state sends tile clicks to the saver singleton and highlights a tile on hover.
/// Entering and leaving the state do nothing.
/// </summary>
public class HextileSavingState : IInputState
{
    public void ClickAction(HexTile tile)
    {
        HextileListSaver.I.HandleClick(tile);
    }

    public void EnterState()
    {
    }

    public void ExitState()
    {
    }

    public void HoverEnterAction(HexTile tile)
    {
        TileHighlighter.I.Highlight(tile);
    }

    public void HoverExitAction(HexTile tile)
    {
        RangeHighlighter.I.ClearRange();
    }
}
