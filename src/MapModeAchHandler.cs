/*
 * Checks saved progress on each listed map and unlocks map-mode Steam achievements. It unlocks one
 * for any map at anarchy level 7, one for all maps at that level, one for any map with diablo
 * completed, and one for any map with more than 4 orbs.
 */
using System.Collections.Generic;
using UnityEngine;
using HeathenEngineering.SteamworksIntegration;

public class MapModeAchHandler : MonoBehaviour
{
    public List<MapProgData> maps;
    public AchievementObject anarchyAnyAch;
    public AchievementObject anarchyAllAch;
    public AchievementObject diabloDiffAch;
    public AchievementObject diabloModAch;

    private void Start()
    {
        CheckMapAchievements();
    }

    private void CheckMapAchievements()
    {
        int totalAnCt = 0;
        // This total is summed but not used afterwards.
        int totalOrbCt = 0;

        for (int i = 0; i < maps.Count; i++)
        {
            MapProgData data = MapProgLoader.LoadData(maps[i]);
            int mapOrbCt = data.GetChaosOrbCount();
            totalOrbCt += mapOrbCt;

            //ANARCHY
            if (data.anarchyLevel == 7)
            {
                totalAnCt += 1;
                anarchyAnyAch.Unlock();
            }

            if (data.diabloCompleted)
            {
                diabloDiffAch.Unlock();
            }

            if (mapOrbCt > 4)
            {
                diabloModAch.Unlock();
            }
        }

        // This needs every listed map at level 7. An empty map list also meets it, because 0
        // equals 0.
        if (totalAnCt == maps.Count) anarchyAllAch.Unlock();
    }
}
