/*
 * At Start, counts elemental tiles of each element within two steps of this object's HexTile,
 * storing the counts both in fields and in elementDict.
 */
using System.Collections.Generic;
using UnityEngine;

public class NearElementFinder : MonoBehaviour
{
    private HexTile myTile;

    public int fireTiles;
    public int lightningTiles;
    public int windTiles;

    public Dictionary<ElementType, int> elementDict;

    void Start()
    {
        myTile = GetComponent<HexTile>();
        FindElements();
    }

    private void FindElements()
    {
        List<HexTile> tiles = HexGrid.inst.TilesInRange(myTile, 2);

        // Counts start from zero on each pass so a repeat call doesn't add onto old totals.
        fireTiles = 0;
        lightningTiles = 0;
        windTiles = 0;

        for (int i = 0; i < tiles.Count; i++)
        {
            // Non-elemental tiles, and elemental types other than the three listed, add to no
            // count.
            if (tiles[i].terrainData.isElemental)
            {
                switch (tiles[i].terrainData.elementType)
                {
                    case ElementType.Fire:
                        fireTiles++;
                        break;
                    case ElementType.Lightning:
                        lightningTiles++;
                        break;
                    case ElementType.Wind:
                        windTiles++;
                        break;
                }
            }
        }

        // Built only after counting, so elementDict is null until Start has run.
        elementDict = new Dictionary<ElementType, int>()
        {
            { ElementType.Fire, fireTiles },
            { ElementType.Lightning, lightningTiles },
            { ElementType.Wind, windTiles }
        };
    }
}
