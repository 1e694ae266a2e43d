/*
 * Unlocks one Steam achievement per chapter whose maps are all completed in saved progress. Each
 * chapter's map data is loaded afresh on every check.
 */
using System.Collections.Generic;
using UnityEngine;
using HeathenEngineering.SteamworksIntegration;

public class ChapterAchHandler : MonoBehaviour
{
    [System.Serializable]
    public class ChapterAchievement
    {
        public AchievementObject achObj;
        public ChapterProgData chProgData;
    }

    public List<ChapterAchievement> achievements;

    private void Start()
    {
        CheckCompletion();
    }

    private void CheckCompletion()
    {
        for (int i = 0; i < achievements.Count; i++)
        {
            ChapterProgData chData = ChapterProgLoader.LoadData(achievements[i].chProgData);

            if (IsChapterComplete(chData)) achievements[i].achObj.Unlock();
        }
    }

    /// <summary>
    /// Returns false at the first uncompleted map. A chapter that lists no maps counts as complete.
    /// </summary>
    private bool IsChapterComplete(ChapterProgData ch)
    {
        for (int i = 0; i < ch.maps.Count; i++)
        {
            MapProgData mData = MapProgLoader.LoadData(ch.maps[i]);

            if (!mData.isCompleted) return false;
        }

        return true;
    }
}
