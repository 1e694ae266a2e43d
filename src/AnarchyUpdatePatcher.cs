/*
 * Runs a one-time migration of saved map progress the first time this object wakes, guarded by a
 * boolean stored under patchKey through ES3. For each listed map it loads the saved copy through
 * MapProgLoader, rewrites anarchyLevel from the orb and modifier flags, and writes it back with
 * MapProgSaver. The guard flag is saved only after the loop over every map finishes.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnarchyUpdatePatcher : MonoBehaviour
{
    private string patchKey = "anarchyHasPatched";
    public List<MapProgData> mapsToPatch;

    private void Awake()
    {
        if (ES3.Load(patchKey, false)) { return; }
        PatchAnarchy();
    }

    private void PatchAnarchy()
    {
        Debug.Log("Patching anarchy");
        for (int i = 0; i < mapsToPatch.Count; i++)
        {
            MapProgData map = MapProgLoader.LoadData(mapsToPatch[i]);
            // A map with exactly ten orbs gets modifier slot 5 cleared and anarchy 5, which needs
            // diabloModCompletion to have at least six entries.
            if ( map.GetChaosOrbCount() == 10 )
            {
                Debug.Log($"Patching full completion for map {mapsToPatch[i]}");
                map.diabloModCompletion[5] = false;
                map.anarchyLevel = 5;
                MapProgSaver.SaveData(map);
                continue;
            }

            // Check if there are any diabloMods to change the anarchy to 1
            bool diabloModsCompleted = false;
            for (int j = 0; j < map.diabloModCompletion.Count; j++)
            {
                if (map.diabloModCompletion[j])
                {
                    diabloModsCompleted = true;
                    break;
                }
            }

            // Maps with no completed modifier are not saved, so their stored anarchyLevel stays as
            // it was.
            if (!diabloModsCompleted)
            {
                Debug.Log($"No diablo mods completed, setting anarchy level to 0 for map {mapsToPatch[i]}");
                continue;
            }

            map.anarchyLevel = 1;
            Debug.Log($"Settings anarchy level 1 for map {mapsToPatch[i]}");
            MapProgSaver.SaveData(map);
        }

        ES3.Save(patchKey, true);
    }
}
