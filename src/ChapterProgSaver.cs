/*
 * Writes the given chapter progress object to ES3 under its own saveFileKey, replacing any earlier
 * save.
 */
using UnityEngine;

public class ChapterProgSaver : MonoBehaviour
{
    public static void SaveData(ChapterProgData refData)
    {
        ES3.Save(refData.saveFileKey, refData);
    }
}
