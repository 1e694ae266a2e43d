using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This is the class that the UI calls when it wants to paint a tile with a tower or terrain
/// This class contains the PaintTile function that you can call directly to paint the selected tile with the selected prefab
/// This handles the placement of the towers/terrain as well as setting the tile properties based off the tower/terrain painted
/// </summary>
public class TilePainter : MonoBehaviour
{
    public static TilePainter I;
    public delegate void PaintEvent(HexTile tile);
    public event PaintEvent onPaint;
    public TilePaintSelector selector;
    public GhostFollowerHandler ghostHandler;
    public MouseFollower divineBeamGhost;
    public MouseFollower mushTrapGhost;
    public UiArrowController uiArrowController;
    [SerializeField] private VFX poofVfx;
    [SerializeField] private AudioClip buildClip;
    [SerializeField] private Vector3 yOffset = new Vector3(0, 2f, 0f);
    private WaitForSeconds waitTime = new WaitForSeconds(1);

    private void Awake()
    {
        if(I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }
    public void PaintTile(HexTile tile)
    {
        // Only one branch runs, tested in order building, terrain, spawn; a selection of any other
        // type paints nothing.
        if(selector.selectedTileType as BuildingTile is BuildingTile building)
        {
            PaintBuilding(tile, building);
        }
        else if(selector.selectedTileType as TerrainTile is TerrainTile terrain)
        {
            PaintTerrain(tile, terrain);
        }else if(selector.selectedTileType as SpawnTile is SpawnTile)
        {
            // A spawn selection goes through the terrain path with a null terrain; the prefab
            // comes from selector.selectedGo, not from the terrain argument.
            PaintTerrain(tile, null);
        }
    }
    public event System.Action onBuildingPainted;
    public void PaintBuilding(HexTile tile, BuildingTile building)
    {
        //check if the target tile already has a building tile and if the resource manager successfully removes the souls (ie we have enough souls)
        if(tile.buildingTile != null || !ResourceManager.I.souls.Remove(building.SoulCost))
        {
            return;
        }
        //Spawn the building
        var buildingObj = Instantiate(building.gameObject, tile.transform);
        // The tile stores the spawned instance, not the selector's prefab, so later state changes
        // hit the placed tower.
        tile.buildingTile = buildingObj.GetComponent<BuildingTile>();
        // Recomputed after the building is set because walkability depends on what now stands on
        // the tile.
        tile.walkableCheck = tile.Walkable;

        poofVfx.Play(tile.transform.position + yOffset);
        
        onPaint?.Invoke(tile);     

        if (!tile.terrainData.isElemental)
        {
            // The clip is played through the prefab's handler, not the spawned instance's.
            building.upgradeHandler.towerAudio.PlaySelectClip();
        }
        onBuildingPainted?.Invoke();
    }
    private void PaintTerrain(HexTile tile, TerrainTile terrain)
    {
        // The old terrain child is removed first; this throws if the tile has no TerrainTile
        // child.
        Destroy(tile.GetComponentInChildren<TerrainTile>().gameObject);

        GameObject terrainObj = Instantiate(selector.selectedGo, tile.transform);

        tile.terrainData = terrainObj.GetComponent<TerrainTile>();
        // Null when the new terrain has no movement effect.
        tile.moveEffect = terrainObj.GetComponent<IMovementEffect>();
        tile.walkableCheck = tile.Walkable;
        poofVfx.Play(tile.transform.position + yOffset);
        onPaint?.Invoke(tile);
    }
}
