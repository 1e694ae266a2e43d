/*
 * A movable mushroom trap that keeps a static trap-to-tile map and the TrapTileTracker up to date.
 * MoveTo relocates the trap, points its damager at the new tile's enemy list, updates the map, has
 * the tracker recalculate and then raises onMove.
 */
using System.Collections.Generic;
using UnityEngine;

public class MushroomTrap : MonoBehaviour
{
    public HexTile myTile;
    public TrapDamager damager;

    public SporeGenerator sporeGenerator;

    public static Dictionary<MushroomTrap, HexTile> trapTileDict = new Dictionary<MushroomTrap, HexTile>();

    public bool locationIsValid;

    private void Awake()
    {
        // Every trap enters the map with a null tile until its first MoveTo.
        trapTileDict.Add(this, null);
    }

    void Start()
    {
        TrapTileTracker.I.AddTrap(this);
    }

    public event System.Action onMove;

    public void MoveTo(HexTile tile)
    {
        myTile = tile;
        transform.position = tile.transform.position;

        damager.enemiesOnMyTile = tile.enemyContainer.enemies;

        trapTileDict[this] = tile;
        TrapTileTracker.I.RecalculateTiles();

        onMove?.Invoke();
    }

    public void SetLocationValidityTo(bool val)
    {
        locationIsValid = val;
        sporeGenerator.UpdateTmp();
    }

    private void OnDestroy()
    {
        trapTileDict.Remove(this);
        TrapTileTracker.I.RemoveTrap(this);
    }
}
