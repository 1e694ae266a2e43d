/*
 * Unlocks spirit-unsealing Steam achievements from saved progress. Each spirit whose three tier-4
 * seals are all open unlocks its own achievement. Any spirit with at least one open seal unlocks
 * anyUnsealAch. allUnsealAch unlocks when every listed spirit is fully unsealed.
 */
using System.Collections.Generic;
using UnityEngine;
using HeathenEngineering.SteamworksIntegration;

public class UnsealingAchHandler : MonoBehaviour
{
    [System.Serializable]
    public class SpiritUnsealAchievement
    {
        public AchievementObject achObj;
        public SpiritProgData spiritProgData;
    }

    public List<SpiritUnsealAchievement> achievements;

    public AchievementObject anyUnsealAch;
    public AchievementObject allUnsealAch;

    private void Start()
    {
        CheckUnseal();
    }

    private void CheckUnseal()
    {
        int fullUnseals = 0;

        for (int i = 0; i < achievements.Count; i++)
        {
            SpiritProgData data = SpiritProgLoader.LoadData(achievements[i].spiritProgData);
            CheckAnyUnseal(data);

            if (SpiritIsFullyUnsealed(data))
            {
                fullUnseals++;
                achievements[i].achObj.Unlock();
            }
        }

        // This counts only fully unsealed spirits. An empty list also meets the condition, because
        // 0 equals 0.
        if (fullUnseals == achievements.Count) allUnsealAch.Unlock();
    }

    private bool SpiritIsFullyUnsealed(SpiritProgData spirit)
    {
        if (spirit.t4LeftSealed || spirit.t4MidSealed || spirit.t4RightSealed) return false;

        return true;
    }

    private void CheckAnyUnseal(SpiritProgData spirit)
    {
        // This is true when any one of the three seals is open. For example, left open with mid
        // and right sealed still qualifies.
        if (!spirit.t4LeftSealed || !spirit.t4MidSealed || !spirit.t4RightSealed)
        {
            anyUnsealAch.Unlock();
        }
    }
}
