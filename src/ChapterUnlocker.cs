/*
 * Unlocks a chapter by loading its saved progress, marking it unlocked, unlocking its first
 * initialMapCt maps and then saving the chapter.
 */
using UnityEngine;

public class ChapterUnlocker : MonoBehaviour
{
    public static void UnlockChapter(ChapterProgData refData)
    {
        ChapterProgData myChapterProgData = ChapterProgLoader.LoadData(refData);

        myChapterProgData.isUnlocked = true;
        UnlockInitialMaps(myChapterProgData);

        ChapterProgSaver.SaveData(myChapterProgData);

    }

    private static void UnlockInitialMaps(ChapterProgData data)
    {
        for (int i = 0; i < data.maps.Count; i++)
        {
            // Stops once initialMapCt maps are done, e.g. with 2 the maps at index 0 and 1 unlock;
            // each map is saved at once.
            if (i == data.initialMapCt) { return; }

            MapUnlocker.UnlockAndSave(data.maps[i]);
        }
    }
}
