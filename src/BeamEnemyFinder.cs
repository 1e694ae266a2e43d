/*
 * Builds the list of enemies the beam can hit from three sources: ground enemies in the containers
 * of tiles around the beam (and, optionally, around this tower's own tile), fliers tracked by
 * trigger enter and exit, and bonus enemies added by other code. SetDivineTiles rebuilds the
 * container lists on Start and whenever the beam raises onMove, then re-registers the death
 * listener created in Awake. GetEnemies reuses one public list and clears and refills it on each
 * call, so callers should not hold it across calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class BeamEnemyFinder : MonoBehaviour
{
    public DeathInRangeListener deathListener;

    public List<EnemyContainer> containers = new List<EnemyContainer>();
    public List<List<Enemy>> enemyLists = new List<List<Enemy>>();

    public List<Enemy> flierList = new List<Enemy>();

    public List<Enemy> bonusEnemies = new List<Enemy>();

    HexTile myTile;

    [SerializeField] public bool includeMyTiles;

    public DivineBeam myBeam;

    public List<Enemy> enemies = new List<Enemy>();

    private void Awake()
    {
        deathListener = new(this);
    }

    private void Start()
    {
        myTile = GetComponentInParent<HexTile>();
        myBeam.onMove += SetDivineTiles;
        SetDivineTiles();
    }

    private void SetDivineTiles()
    {
        HexTile center = myBeam.tile;
        var tiles = HexGrid.inst.TilesInRange(center, 1);

        // Tiles around the tower are appended without de-duplication, so a shared tile adds its
        // container twice; the Contains check in GetEnemies keeps each enemy listed once.
        if (includeMyTiles)
        {
            var myTiles = HexGrid.inst.TilesInRange(myTile, 1);
            for (int i = 0; i < myTiles.Count; i++)
            {
                tiles.Add(myTiles[i]);
            }
        }

        enemyLists.Clear();
        containers.Clear();
        for (int i = 0; i < tiles.Count; i++)
        {
            // Spawn-point tiles add no container, so enemies standing on them are never collected
            // from the tile lists.
            if (tiles[i].terrainData.isSpawnPoint) continue;
            var thisContainer = tiles[i].enemyContainer;
            // The containers' own lists are stored, so enemies that enter or leave those tiles
            // later show up in the next GetEnemies without a rebuild.
            enemyLists.Add(thisContainer.enemies);
            containers.Add(thisContainer);
        }
        deathListener.SetListeners();
    }

    public List<Enemy> GetEnemies()
    {
        enemies.Clear();

        List<Enemy> enemyList;
        Enemy e;
        for (int i = 0; i < enemyLists.Count; i++)
        {
            enemyList = enemyLists[i];
            for (int j = 0; j < enemyList.Count; j++)
            {
                e = enemyList[j];
                // Fliers are skipped here and taken only from flierList, which the trigger
                // callbacks maintain.
                if (!enemies.Contains(e) && !e.stats.isFlier) enemies.Add(e);
            }
        }

        for (int i = 0; i < flierList.Count; i++)
        {
            e = flierList[i];
            // Dead fliers are pruned during the scan, and the index steps back so the entry that
            // shifts into this slot is not skipped.
            if (e.health.isDead) { flierList.RemoveAt(i); i--; continue; }
            if (!enemies.Contains(e)) enemies.Add(e);
        }

        for (int i = 0; i < bonusEnemies.Count; i++)
        {
            e = bonusEnemies[i];
            if (!enemies.Contains(e)) enemies.Add(e);
        }

        return enemies;
    }

    public void AddBonusEnemy(Enemy e)
    {
        if (bonusEnemies.Contains(e)) return;
        bonusEnemies.Add(e);
    }

    public void RemoveBonusEnemy(Enemy e)
    {
        bonusEnemies.Remove(e);
    }

    public void ActivateMyTiles()
    {
        includeMyTiles = true;
        SetDivineTiles();
    }

    private void OnTriggerEnter(Collider other)
    {
        EnemyCollider e = other.GetComponent<EnemyCollider>();
        // Only living fliers that carry an EnemyCollider are tracked; ground enemies come from the
        // tile containers.
        if (e == null || e.enemy.health.isDead) { return; }
        if (!e.enemy.stats.isFlier) { return; }

        Enemy enemy = e.enemy;

        if (flierList.Contains(enemy)) return;
        flierList.Add(enemy);
    }


    private void OnTriggerExit(Collider other)
    {
        EnemyCollider e = other.GetComponent<EnemyCollider>();
        if (e == null) { return; }

        Enemy enemy = e.enemy;


        // Removal on exit happens whether or not the enemy is a flier or alive; removing an absent
        // entry changes nothing.
        flierList.Remove(enemy);
    }

    


    private void OnDestroy()
    {
        myBeam.onMove -= SetDivineTiles;
        if (deathListener != null) deathListener.RemoveListeners();

    }
}
