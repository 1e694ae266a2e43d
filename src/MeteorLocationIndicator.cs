/*
 * Shows pooled markers on each meteor target tile while the tower's building tile is selected, and
 * hides them on deselect. ActivateIndicators first hides any markers already shown, so calling it
 * after a ring change swaps the markers instead of piling them up. It shows nothing when the tile
 * is unselected or meteor mode is off. activeObjects holds the markers now shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeteorLocationIndicator : MonoBehaviour
{
    public PooledObject indicatorPf;
    public MeteorAttackHandler atkHandler;
    public BuildingTile myBuildingTile;
    HashSet<PooledObject> activeObjects = new HashSet<PooledObject>();

    void Start()
    {
        myBuildingTile.onSelected += ActivateIndicators;
        myBuildingTile.onDeselected += DeactivateIndicators;
    }

    public void ActivateIndicators()
    {
        // An unselected tower shows nothing, so the ring can change without spawning markers.
        if (!myBuildingTile.isSelected)
        {
            return;
        }

        DeactivateIndicators();

        if (!atkHandler.isMeteorMode)
        {
            return;
        }

        List<HexTile> targetTiles = atkHandler.targetTiles;

        for (int i = 0; i < targetTiles.Count; i++)
        {
            var target = indicatorPf.Get<PooledObject>();
            target.transform.position = targetTiles[i].transform.position;
            target.gameObject.SetActive(true);
            activeObjects.Add(target);
        }
    }
    public void DeactivateIndicators()
    {
        foreach(PooledObject obj in activeObjects)
        {
            obj.gameObject.SetActive(false);
        }

        // Clearing the set after hiding keeps the next call from touching markers that were
        // already hidden.
        activeObjects.Clear();
    }

    private void OnDestroy()
    {
        DeactivateIndicators();

        myBuildingTile.onSelected -= ActivateIndicators;
        myBuildingTile.onDeselected -= DeactivateIndicators;
    }
}
