/*
 * Spawns a geyser under geyserTransform on a given tile. It points both the geyser and its
 * RangeHandler at that tile, moves it onto the tile and switches it on before returning it.
 */
using UnityEngine;

public class GeyserCreator : MonoBehaviour
{
    [SerializeField] private Transform geyserTransform;
    [SerializeField] private GameObject geyserPrefab;

    public VolcanicGeyser CreateNewGeyser(HexTile tile)
    {
        var geyser = Instantiate(geyserPrefab, geyserTransform).GetComponent<VolcanicGeyser>();
        geyser.myTile = tile;
        geyser.GetComponent<RangeHandler>().thisTile = tile;
        geyser.transform.position = tile.transform.position;

        geyser.SetStatus(true);

        return geyser;
    }
}
