/*
 * On wake, unlocks maps that should already be open in chapters the player's saved level has
 * reached, then keeps itself alive across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapUnlockChecker : MonoBehaviour
{
    public PlayerProgData refPlayerData;
    public List<UnlockChapterReward> chaptersToCheck;

    void Awake()
    {
        PlayerProgData localData = PlayerProgLoader.LoadData(refPlayerData);

        for (int i = 0; i < chaptersToCheck.Count; i++)
        {
            CheckChapter(chaptersToCheck[i], localData.currentLevel);
        }

        DontDestroyOnLoad(gameObject);
    }

    void CheckChapter(UnlockChapterReward chReward, int playerLevel)
    {
        if (playerLevel < chReward.levelUnlockedAt) { return; }

        ChapterProgData ch = chReward.chapterToUnlock;
        // The target count is initialMapCt plus one per completed map; e.g. 2 initial maps and 3
        // completed means the first five maps should be unlocked.
        int nextMapIndex = ch.initialMapCt;
        for (int j = 0; j < ch.maps.Count; j++)
        {
            MapProgData map = MapProgLoader.LoadData(ch.maps[j]);

            if (!map.isCompleted) { continue; }
            nextMapIndex++;
        }

        for (int j = 0; j < nextMapIndex; j++)
        {
            // Stops at the chapter's end when the target passes its map count. Maps already
            // unlocked are skipped, so only missing unlocks are saved.
            if (j >= ch.maps.Count) { return; }

            MapProgData map = MapProgLoader.LoadData(ch.maps[j]);

            if (map.isUnlocked) { continue; }

            Debug.Log($"Retroactively unlocking {ch.maps[j]}");
            MapUnlocker.UnlockAndSave(ch.maps[j]);
        }
    }
}
