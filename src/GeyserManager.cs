/*
 * Singleton that owns the geysers, one for each tile ever marked valid, and records which towers
 * provide geyser sources. SetTiles enables geysers on valid tiles and disables the rest rather
 * than destroying them. HandleReset destroys all geysers and empties both dictionaries.
 */
using System.Collections.Generic;
using UnityEngine;

public class GeyserManager : MonoBehaviour
{
    private Dictionary<HexTile, VolcanicGeyser> geyserDict = new Dictionary<HexTile, VolcanicGeyser>();
    public Dictionary<UpgradeHandler, HexTile> spiritDict = new Dictionary<UpgradeHandler, HexTile>();
    public GeyserLocationManager locManager;
    public GeyserCreator geyserCreator;
    public static GeyserManager I;

    private void Awake()
    {
        // A second instance destroys its own GameObject, leaving the first one as I.
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
    }

    public void SetTiles(List<HexTile> tiles)
    {
        foreach (KeyValuePair<HexTile, VolcanicGeyser> g in geyserDict)
        {
            // Existing geysers are toggled before new ones are made; new ones start enabled
            // through CreateNewGeyser.
            g.Value.SetStatus(tiles.Contains(g.Key));
        }

        foreach (HexTile hexTile in tiles)
        {
            if (!geyserDict.ContainsKey(hexTile))
            {
                var newGeyser = geyserCreator.CreateNewGeyser(hexTile);
                geyserDict.Add(hexTile, newGeyser);
            }
        }
    }

    public event System.Action onSpiritDictChange;
    public void AddSpirit(UpgradeHandler upgradeHandler, HexTile tile)
    {
        locManager.AddSource(tile);
        // Dictionary.Add throws if this handler is already registered.
        spiritDict.Add(upgradeHandler, tile);
        onSpiritDictChange?.Invoke();
    }

    public void RemoveSpirit(UpgradeHandler upgradeHandler, HexTile tile)
    {
        locManager.RemoveSource(tile);
        spiritDict.Remove(upgradeHandler);
        onSpiritDictChange?.Invoke();
    }

    public void HandleReset()
    {
        List<GameObject> toDestroy = new List<GameObject>();

        foreach (KeyValuePair<HexTile, VolcanicGeyser> g in geyserDict)
            toDestroy.Add(g.Value.gameObject);

        for (int i = 0; i < toDestroy.Count; i++)
        {
            Destroy(toDestroy[i]);
        }

        geyserDict = new Dictionary<HexTile, VolcanicGeyser>();
        // New dictionaries replace the old ones; anything still holding the old spiritDict keeps
        // its old contents.
        spiritDict = new Dictionary<UpgradeHandler, HexTile>();
    }
}
