/*
 * Loads saved player progress at Start and unlocks every level achievement whose required level is
 * at or below the current level. For example, level 10 unlocks the thresholds 5 and 10 but not 15.
 */
using System.Collections.Generic;
using UnityEngine;
using HeathenEngineering.SteamworksIntegration;

public class PlayerLevelAchHandler : MonoBehaviour
{
    public PlayerProgData playerData;

    [System.Serializable]
    public class PlayerLevelAchievement
    {
        public AchievementObject achObj;
        public int level;
    }

    public List<PlayerLevelAchievement> achievements;

    private void Start()
    {
        CheckLevel();
    }

    private void CheckLevel()
    {
        PlayerProgData data = PlayerProgLoader.LoadData(playerData);
        int lvl = data.currentLevel;

        for (int i=0; i < achievements.Count; i++)
        {
            if (lvl >= achievements[i].level) achievements[i].achObj.Unlock();
        }
    }
}
