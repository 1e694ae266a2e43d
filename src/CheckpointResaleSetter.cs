/*
 * After a map finishes loading or difficulty mods are applied, waits one frame and then walks
 * every hex in the grid. It recalculates each building's resale value and marks the building
 * unsellable when the difficulty flag is set. The subscriptions made in Awake are removed in
 * OnDestroy.
 */
using System.Collections;
using UnityEngine;

public class CheckpointResaleSetter : MonoBehaviour
{
    public MapLoader mapLoader;
    public DifficultyManager diffManager;

    void Awake()
    {
        mapLoader.onLoadFinished += DelayedSet;
        diffManager.onModsApplied += DelayedSet;
    }

    IEnumerator SetAllResaleValues()
    {
        yield return null;

        foreach (var kvp in HexGrid.inst.grid)
        {
            if (kvp.Value.buildingTile != null)
            {
                kvp.Value.buildingTile.SetResaleValue();

                if (DifficultyManager.setUnsellable)
                {
                    kvp.Value.buildingTile.SetUnsellable();
                }
            }
        }
    }

    void DelayedSet()
    {
        StartCoroutine(SetAllResaleValues());
    }

    void OnDestroy()
    {
        mapLoader.onLoadFinished -= DelayedSet;
        diffManager.onModsApplied -= DelayedSet;
    }
}
