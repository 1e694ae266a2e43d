/*
 * Passes enemy entry and exit on this tile to the tile's movement effect, when it has one, and
 * skips flying enemies, so elemental tile effects reach only ground enemies.
 */
using UnityEngine;

public class TileMovementHandler : MonoBehaviour
{
    HexTile tile;

    private void Start()
    {
        tile = GetComponent<HexTile>();
    }

    public void EnemyEntrance(Enemy enemy)
    {
        if (tile.moveEffect != null && enemy.stats.isFlier == false)
        {
            tile.moveEffect.HandleEntrace(enemy);
        }
    }

    public void EnemyExit(Enemy enemy)
    {
        if (tile.moveEffect != null && enemy.stats.isFlier == false)
        {
            tile.moveEffect.HandleExit(enemy);
        }
    }
}
