/*
 * Scene-wide singleton that tracks placed traps and mega traps and the tiles they occupy. Every
 * add or remove rebuilds both tile sets from the trap sets and then raises onRecalculate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class TrapTileTracker : MonoBehaviour
{
    public static TrapTileTracker I;
    private void Awake()
    {
        // A second instance destroys its own GameObject and keeps the first.
        if(I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;      
    }

    public HashSet<HexTile> trapTiles = new HashSet<HexTile>();
    public HashSet<HexTile> megaTrapTiles = new HashSet<HexTile>();
    public HashSet<MushroomTrap> traps = new HashSet<MushroomTrap>();
    public HashSet<MegaTrap> megaTraps = new HashSet<MegaTrap>();

    public event Action onRecalculate;
    /// <summary>
    /// Rebuilding rather than removing a single tile keeps a tile listed while another trap still
    /// stands on it.
    /// </summary>
    public void RecalculateTiles()
    {
        trapTiles.Clear();
        megaTrapTiles.Clear();
        foreach(MushroomTrap trap in traps)
        {
            trapTiles.Add(trap.myTile);
        }
        foreach(MegaTrap trap in megaTraps)
        {
            megaTrapTiles.Add(trap.myTile);
        }
        onRecalculate?.Invoke();
    }
    public void AddTrap(MushroomTrap trap)
    {
        // Adding a trap that is already present changes nothing but still recalculates and
        // notifies listeners.
        traps.Add(trap);
        RecalculateTiles();
    }
    public void RemoveTrap(MushroomTrap trap)
    {
        traps.Remove(trap);
        RecalculateTiles();
    }
    public void AddMegaTrap(MegaTrap trap)
    {
        megaTraps.Add(trap);
        RecalculateTiles();
    }
    public void RemoveMegaTrap(MegaTrap trap)
    {
        megaTraps.Remove(trap);
        RecalculateTiles();
    }
}
