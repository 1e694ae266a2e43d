using System.Collections.Generic;
using UnityEngine;
using HeathenEngineering.SteamworksIntegration;

/// <summary>
/// Unlocks each spirit's achievement on start if its saved progress marks it as unlocked.
/// </summary>
public class SpiritUnlockAchHandler : MonoBehaviour
{
    [System.Serializable]
    public class SpiritUnlockAchievement
    {
        public AchievementObject achObj;
        public SpiritProgData spiritProgData;
    }

    public List<SpiritUnlockAchievement> achievements;

    private void Start()
    {
        CheckUnlocks();
    }

    private void CheckUnlocks()
    {
        for (int i = 0; i < achievements.Count; i++)
        {
            SpiritProgData data = SpiritProgLoader.LoadData(achievements[i].spiritProgData);

            if (data.isUnlocked) achievements[i].achObj.Unlock();
        }
    }
}
