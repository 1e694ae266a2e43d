/*
 * Loads player progress from the fixed ES3 key, or returns a copy of the given asset when nothing
 * is saved. The Awake hook swaps the component's own reference for that result.
 */
using UnityEngine;

public class PlayerProgLoader : MonoBehaviour
{
    private static string saveFileKey = "myPlayerProgress";
    public PlayerProgData myPlayerProgData;

    void Awake()
    {
        myPlayerProgData = LoadData(myPlayerProgData);

    }

    public static PlayerProgData LoadData(PlayerProgData refData)
    {
        if (!ES3.KeyExists(saveFileKey))
        {
            return Instantiate(refData);
        }

        var loadedData = ES3.Load<PlayerProgData>(saveFileKey);
        // A save without shrine completions gets an empty set, so callers can add to it without a
        // null check.
        if (loadedData.shrineCompletions == null)
        {
            loadedData.shrineCompletions = new System.Collections.Generic.HashSet<int>();
        }

        return loadedData;
    }
}
