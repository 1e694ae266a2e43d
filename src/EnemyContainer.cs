/*
 * Tracks which enemies stand on a tile through trigger contacts, keeping the tile's list and each
 * enemy's container list in step. Entries and exits are forwarded to the tile's movement handler;
 * entries also alert the range handlers, and exits raise onEnemyExit. Enemy deaths near the tile
 * are relayed to the registered death listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnemyContainer : MonoBehaviour
{
    public List<Enemy> enemies;
    TileMovementHandler moveHan;
    public HexTile hexTile;

    public List<RangeHandler> rangeHandlers;
    public List<DeathInRangeListener> deathListeners = new List<DeathInRangeListener>();

    private void Awake()
    {
        moveHan = GetComponent<TileMovementHandler>();
        hexTile = GetComponent<HexTile>();
    }

    public void TriggerEnemyDeathEvent(Enemy e)
    {
        for (int i = 0; i < deathListeners.Count; i++)
        {
            deathListeners[i].TriggerEnemyDeathEvent(e);
        }
    }

    #region Collision
    public void OnTriggerEnter(Collider other)
    {
        Enemy e = other.GetComponent<Enemy>();

        // Dead enemies are not added, while exits are handled regardless of death so their entries
        // are still removed.
        if (e != null && !e.health.isDead)
        {            
            HandleEnemyEntrance(e);
        }
    }


    private void HandleEnemyEntrance(Enemy enemy)
    {
        enemies.Add(enemy);
        enemy.containers.Add(this);
        moveHan.EnemyEntrance(enemy); //Move tile

        for (int i = 0; i < rangeHandlers.Count; i++)
        {
            rangeHandlers[i].EnemyDetected();
        }
    }

    public event Action onEnemyExit;

    public void OnTriggerExit(Collider other)
    {
        Enemy e = other.GetComponent<Enemy>();

        if (e != null)
            HandleEnemyExit(e);
    }

    /// <summary>
    /// Alerts range handlers for an enemy starting on this tile without adding it to the enemies
    /// list.
    /// </summary>
    public void HandleSpawnEntrance()
    {
        for (int i = 0; i < rangeHandlers.Count; i++)
        {
            rangeHandlers[i].EnemyDetected();
        }
    }

    private void HandleEnemyExit(Enemy enemy)
    {
        enemies.Remove(enemy);
        enemy.containers.Remove(this);
        moveHan.EnemyExit(enemy); //Move tile

        onEnemyExit?.Invoke();

    }
    #endregion
}
