/*
 * Unlocks chaos-orb Steam achievements from saved map progress. It sums each listed map's orb
 * count, unlocks every tier whose threshold is reached, and unlocks the all-orbs achievement when
 * the sum equals the maximum.
 */
using System.Collections.Generic;
using UnityEngine;
using HeathenEngineering.SteamworksIntegration;

public class ChaosOrbAchHandler : MonoBehaviour
{
    public List<MapProgData> maps;

    [System.Serializable]
    public class ChaosOrbAchievement
    {
        public AchievementObject achObj;
        public int orbCt;
    }

    public List<ChaosOrbAchievement> achievements;

    public AchievementObject allOrbAch;

    private void Start()
    {
        CheckOrbCounts();
    }

    private void CheckOrbCounts()
    {
        int currentOrbCt = 0;
        // The maximum assumes every listed map can hold the same TotalOrbCount. With an empty map
        // list, both counts are zero, so the all-orbs achievement unlocks.
        int maxOrbCt = MapProgData.TotalOrbCount * maps.Count;

        for (int i = 0; i < maps.Count; i++)
        {
            MapProgData data = MapProgLoader.LoadData(maps[i]);
            currentOrbCt += data.GetChaosOrbCount();
        }

        for (int i = 0; i < achievements.Count; i++)
        {
            // Tiers are checked independently. For example, a total of 8 unlocks tiers at 5 and 8
            // but not one at 10.
            if (currentOrbCt >= achievements[i].orbCt) achievements[i].achObj.Unlock();
        }

        if (currentOrbCt == maxOrbCt)
        {
            allOrbAch.Unlock();
        }
    }
}
