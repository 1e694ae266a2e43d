/*
 * Unlocks maps in saved progress, either the next locked map of a chapter or one given map.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapUnlocker : MonoBehaviour
{
    public static void UnlockNextMap(ChapterProgData chData)
    {
        List<MapProgData> maps = chData.maps;
        // Unlocks only the first map in chapter order whose saved copy is still locked; nothing
        // happens if all are unlocked.
        for (int i = 0; i < maps.Count; i++)
        {
            MapProgData mapData = MapProgLoader.LoadData(maps[i]);
            if (mapData.isUnlocked) { continue; }

            UnlockAndSave(mapData);
            break;
        }
    }

    /// <summary>
    /// Loads the saved copy first, so the map's other saved fields are kept when the unlocked flag
    /// is written.
    /// </summary>
    public static void UnlockAndSave(MapProgData refData)
    {
        MapProgData mapData = MapProgLoader.LoadData(refData);
        mapData.isUnlocked = true;
        MapProgSaver.SaveData(mapData);
    }
}
