using UnityEngine;

/// <summary>
/// This is for determining whether a type of enemy can spawn at a spawn tile
/// Also allows a spawn tile to be easily identifiable by the enemy spawner
/// </summary>
public class SpawnTile : MonoBehaviour
{
    public EnemySpawner spawner;
    public EnemyPath enemyPath;
    public PathDrawer pathDrawer;
    private TerrainTile myTerrainData;
    public HexTile tile;

    void Start()
    {
        tile = GetComponentInParent<HexTile>();
        // The terrain is read from a sibling under the same tile, so the spawn must be parented
        // next to a TerrainTile.
        myTerrainData = transform.parent.GetComponentInChildren<TerrainTile>();
        switch(myTerrainData.spawnType)
        {
            // All registers in both lists; OnDestroy removes from both whatever the type.
            case SpawnType.All:
                SpawnManager.I.groundSpawns.Add(this);
                SpawnManager.I.flierSpawns.Add(this);
                break;
            case SpawnType.Ground:
                SpawnManager.I.groundSpawns.Add(this);
                break;
            case SpawnType.Flier:
                SpawnManager.I.flierSpawns.Add(this);
                break;
        }
        BeamTileManager.spawns.Add(this);
        // Occupied beam tiles are recomputed whenever a spawn is added or removed.
        BeamTileManager.SetOccupiedTiles(null);
    }
    private void OnDestroy()
    {
        SpawnManager.I.groundSpawns.Remove(this);
        SpawnManager.I.flierSpawns.Remove(this);
        BeamTileManager.spawns.Remove(this);
        BeamTileManager.SetOccupiedTiles(null);
    }
}
