/*
 * Builds terrain while in the editor. A click on a hex tile, routed through the terrain-building
 * input state, applies the selected BuildAction to that tile. Every action except SetCorrupted
 * first clears the tile's children and gives it a fresh terrain data object. It then sets the
 * walk, bless, build and type flags and spawns the matching prefab under the tile. Corruption is
 * layered on top of whatever the tile already is, and hexGrid.homeBaseTile keeps the base unique.
 */
using TMPro;
using UnityEngine;

[System.Serializable]
public class TerrainBuilder : MonoBehaviour
{
    public static TerrainBuilder I;

    public HexGrid hexGrid;
    public BuildAction selectedAction;
    public TextMeshProUGUI selectedActionText;

    public GameObject terrainDataObj;
    
    [Space]
    public GameObject fireTileObj;
    public GameObject lightningTileObj;
    public GameObject windTileObj;

    
    [Header("Spawn")]
    public GameObject spawnAllGameObject;
    public GameObject spawnGroundGameObject;
    public GameObject spawnFlierGameObject;

    [Space]
    public GameObject corruptedGameObject;

    [Space]
    public GameObject baseGameObject;
    
    [Space]
    public bool inBuildingMode = false;

    /// <summary>
    /// When set, air-space tiles get a visible marker child.
    /// </summary>
    public bool drawAirSpace;
    public GameObject airSpaceObj;

    /// <summary>
    /// The order matters: SetAction casts a button's sibling index to this enum, so the buttons
    /// must follow this order.
    /// </summary>
    public enum BuildAction
    {
        SetStandardTile,
        SetInactiveTile,
        SetAirSpace,
        SetElementFire,
        SetElementLightning,
        SetElementWind,
        SetSpawnPointAll,
        SetSpawnPointGround,
        SetSpawnPointAir,
        SetBase,
        SetCorrupted,
    }
    
    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        
        I = this;
    }

    private void Start()
    {
        // Building mode always starts off, and only EnterBuildingState turns it on.
        inBuildingMode = false;
    }

    public void EnterBuildingState()
    {
        // Outside the editor, the input state is left unchanged and building mode stays off.
        if (!Application.isEditor) return;

        InputStateManager.SwitchStateTo(InputStateManager.terrainBuildingState);
        
        inBuildingMode = true;
    }

    public void SetAction(Transform btn)
    {
        // For example, the third button (index 2) selects SetAirSpace. The action and its label
        // are set even when EnterBuildingState returned early outside the editor.
        var btnSibblingIndex = btn.GetSiblingIndex();

        EnterBuildingState();

        this.selectedAction = (BuildAction)btnSibblingIndex;
        selectedActionText.text = this.selectedAction.ToString();
    }

    public void SetTile(HexTile tile)
    {
        // Corruption skips the reset, so the tile keeps its current terrain and only gains the
        // corrupted flag and marker.
        if (selectedAction == BuildAction.SetCorrupted)
        {
            SetCorrupted(tile);
            return;
        }
        
        // Old visuals and terrain data are cleared first, so each case below starts from a fresh
        // tile.
        ResetTileTransform(tile);
        
        switch (selectedAction)
        {
            case BuildAction.SetStandardTile:
                SetStandard(tile);
                break;
            
            case BuildAction.SetInactiveTile:
                SetInactive(tile);
                break;
            
            case BuildAction.SetAirSpace:
                SetAirSpace(tile);
                break;
            
            case BuildAction.SetElementFire:
                SetElement(tile, ElementType.Fire);
                break;
            case BuildAction.SetElementLightning:
                SetElement(tile, ElementType.Lightning);
                break;
            case BuildAction.SetElementWind:
                SetElement(tile, ElementType.Wind);
                break;
            
            
            case BuildAction.SetSpawnPointAll:
                SetSpawnPoint(tile, SpawnType.All);
                break;
            case BuildAction.SetSpawnPointGround:
                SetSpawnPoint(tile, SpawnType.Ground);
                break;
            case BuildAction.SetSpawnPointAir:
                SetSpawnPoint(tile, SpawnType.Flier);
                break;
            case BuildAction.SetBase:
                SetBase(tile);
                break;
            // Reached only by values outside the enum, such as a sibling index above 10 cast in
            // SetAction, since SetCorrupted returns above.
            default:
                Debug.LogWarning("Error: no logic has been implemented for this build action");
                break;
        }
    }

    /// <summary>
    /// Works like the other overload but takes the action as an argument and leaves selectedAction
    /// untouched.
    /// </summary>
    public void SetTile(HexTile tile, BuildAction buildAction)
    {
        if (buildAction == BuildAction.SetCorrupted)
        {
            SetCorrupted(tile);
            return;
        }
        
        ResetTileTransform(tile);
        
        switch (buildAction)
        {
            case BuildAction.SetStandardTile:
                SetStandard(tile);
                break;
            
            case BuildAction.SetInactiveTile:
                SetInactive(tile);
                break;
            
            case BuildAction.SetAirSpace:
                SetAirSpace(tile);
                break;
            
            case BuildAction.SetElementFire:
                SetElement(tile, ElementType.Fire);
                break;
            case BuildAction.SetElementLightning:
                SetElement(tile, ElementType.Lightning);
                break;
            case BuildAction.SetElementWind:
                SetElement(tile, ElementType.Wind);
                break;
            
            
            case BuildAction.SetSpawnPointAll:
                SetSpawnPoint(tile, SpawnType.All);
                break;
            case BuildAction.SetSpawnPointGround:
                SetSpawnPoint(tile, SpawnType.Ground);
                break;
            case BuildAction.SetSpawnPointAir:
                SetSpawnPoint(tile, SpawnType.Flier);
                break;
            case BuildAction.SetBase:
                SetBase(tile);
                break;
            default:
                Debug.LogWarning("Error: no logic has been implemented for this build action");
                break;
        }
    }

    /// <summary>
    /// Plain ground: walkable and blessable but not buildable. SetBase also calls this to turn the
    /// previous base back into ground. Being public, it can run without the reset that SetTile does
    /// first.
    /// </summary>
    public void SetStandard(HexTile tile)
    {
        tile.isInactive = false;
        
        tile.terrainData.walkable = true;
        tile.terrainData.blessable = true;
        tile.terrainData.buildable = false;
        
        tile.terrainData.isElemental = false;
        
        tile.terrainData.isAirSpace = false;
        
        tile.terrainData.isSpawnPoint = false;
        tile.terrainData.isBase = false;
        
        tile.terrainData.outlineObj.SetActive(true);
    }

    /// <summary>
    /// A hole in the map: all flags are false and the outline is hidden.
    /// </summary>
    private void SetInactive(HexTile tile)
    {
        tile.isInactive = true;
        
        tile.terrainData.walkable = false;
        tile.terrainData.blessable = false;
        tile.terrainData.buildable = false;
        
        tile.terrainData.isElemental = false;
        
        tile.terrainData.isAirSpace = false;
        
        tile.terrainData.isSpawnPoint = false;
        tile.terrainData.isBase = false;
        
        tile.terrainData.outlineObj.SetActive(false);
    }

    private void SetAirSpace(HexTile tile)
    {
        tile.isInactive = false;
        
        tile.terrainData.walkable = false;
        tile.terrainData.blessable = false;
        tile.terrainData.buildable = false;
        
        tile.terrainData.isElemental = false;
        
        tile.terrainData.isAirSpace = true;
        
        tile.terrainData.isSpawnPoint = false;
        tile.terrainData.isBase = false;
        
        tile.terrainData.outlineObj.SetActive(false);

        // The marker is placed at the tile's local origin as a child, so the next reset removes it
        // along with the other children.
        if (drawAirSpace)
        {
            GameObject go = Instantiate(airSpaceObj, tile.transform);
            go.transform.localPosition = Vector3.zero;
        }
    }

    public void SetElement(HexTile tile, ElementType element)
    {
        tile.isInactive = false;

        // Blessing swaps walkable for buildable. Through SetTile the reset has just cleared
        // isBlessed, so the tile ends up walkable and not buildable. A direct call on a blessed
        // tile makes it buildable and not walkable.
        tile.terrainData.walkable = !tile.isBlessed;
        tile.terrainData.blessable = true;
        tile.terrainData.buildable = tile.isBlessed;
        
        tile.terrainData.isElemental = true;
        tile.terrainData.elementType = element;
        
        tile.terrainData.isAirSpace = false;
        
        tile.terrainData.isSpawnPoint = false;
        tile.terrainData.isBase = false;
        
        tile.terrainData.outlineObj.SetActive(true);

        GameObject go;
        // Any other element value sets the flags but spawns nothing, and leaves moveEffect and
        // placementUI as they were.
        switch (element)
        {
            case ElementType.Fire:
                go = Instantiate(fireTileObj, tile.transform);
                tile.moveEffect = go.GetComponentInChildren<IMovementEffect>();
                // The search covers the whole tile, so it finds a PlacementBonusUI in the new
                // element object or in any other child.
                tile.placementUI = tile.GetComponentInChildren<PlacementBonusUI>();
                return;
            case ElementType.Lightning:
                go = Instantiate(lightningTileObj, tile.transform);
                tile.moveEffect = go.GetComponentInChildren<IMovementEffect>();
                tile.placementUI = tile.GetComponentInChildren<PlacementBonusUI>();
                return;
            case ElementType.Wind:
                go = Instantiate(windTileObj, tile.transform);
                tile.moveEffect = go.GetComponentInChildren<IMovementEffect>();
                tile.placementUI = tile.GetComponentInChildren<PlacementBonusUI>();
                return;
        }
    }
    
    public void SetSpawnPoint(HexTile tile, SpawnType spawnType)
    {
        tile.isInactive = false;
        
        tile.terrainData.walkable = false;
        tile.terrainData.blessable = false;
        tile.terrainData.buildable = false;
        
        tile.terrainData.isElemental = false;
        
        tile.terrainData.isAirSpace = false;
        
        tile.terrainData.isSpawnPoint = true;
        tile.terrainData.spawnType = spawnType;
        
        tile.terrainData.isBase = false;
        tile.terrainData.outlineObj.SetActive(true);

        // Spawns the marker that matches the spawn type. An unlisted type only sets the flags.
        switch (spawnType)
        {
            case SpawnType.All:
                Instantiate(spawnAllGameObject, tile.transform);
                return;
            
            case SpawnType.Ground:
                Instantiate(spawnGroundGameObject, tile.transform);
                return;
            
            case SpawnType.Flier:
                Instantiate(spawnFlierGameObject, tile.transform);
                return;
        }
    }

    private void SetBase(HexTile tile)
    {
        tile.isInactive = false;
        
        tile.terrainData.walkable = true;
        tile.terrainData.blessable = false;
        tile.terrainData.buildable = false;
        
        tile.terrainData.isElemental = false;
        tile.terrainData.isAirSpace = false;
        
        tile.terrainData.isSpawnPoint = false;
        
        tile.terrainData.isBase = true;
        tile.terrainData.outlineObj.SetActive(true);

        // Keeps a single base: an earlier base on a different tile is reflagged as standard ground
        // before this tile takes its place. Setting the same tile again skips that step.
        if (hexGrid.homeBaseTile != null && hexGrid.homeBaseTile != tile)
        {
            SetStandard(hexGrid.homeBaseTile);
        }

        hexGrid.homeBaseTile = tile;

        Instantiate(baseGameObject, tile.transform);
    }

    public void SetCorrupted(HexTile tile)
    {
        tile.terrainData.isCorrupted = true;
        // Only the corrupted and blessable flags change; the other flags keep whatever the tile
        // had.
        tile.terrainData.blessable = false;
        
        Instantiate(corruptedGameObject, tile.transform);
    }
    
    /// <summary>
    /// Pooled children are only deactivated so they can go back to their pool. Other children are
    /// destroyed at once. Children are visited from last to first, since a deactivated pooled child
    /// stays parented and never leaves the tile; the loop stops after 50 children.
    /// </summary>
    private void ResetTileTransform(HexTile tile)
    {
        int depth = 0;
        for (int i = tile.transform.childCount - 1; i >= 0; i--)
        {
            if (tile.transform.GetChild(i).GetComponent<PooledObject>() != null)
            {
                tile.transform.GetChild(i).gameObject.SetActive(false);
            }
            else
            {
                DestroyImmediate(tile.transform.GetChild(i).gameObject);
            }

            depth++;
            if (depth > 50)
            {
                break;
            }
        }
        
        GameObject terrainGo = Instantiate(terrainDataObj, tile.transform);
        // Every Set method writes its flags into this new TerrainTile, so this must run before
        // them.
        tile.terrainData = terrainGo.GetComponentInChildren<TerrainTile>();
        // A reset tile is never blessed, and SetElement reads this flag right after the reset.
        tile.isBlessed = false;
        tile.terrainData.isCorrupted = false;;
    }
}
