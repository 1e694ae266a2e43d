using UnityEngine;

public class MapProgLoader : MonoBehaviour
{
    /// <summary>
    /// Returns the saved map data, or a copy of the asset when there is no save, with the mod list
    /// and the score dictionary filled in.
    /// </summary>
    public static MapProgData LoadData(MapProgData refData)
    {
        if (!ES3.KeyExists(refData.saveFileKey))
        {
            return Instantiate(refData);
        }

        MapProgData data = ES3.Load<MapProgData>(refData.saveFileKey);

        // Make a new copy of the reference bool list to pick up any new values, then copy the saved values over it
        var newList = new System.Collections.Generic.List<bool>(refData.diabloModCompletion);
        for (int i = 0; i < data.diabloModCompletion.Count && i < newList.Count; i++)
        {
            newList[i] = data.diabloModCompletion[i];
        }
        data.diabloModCompletion = newList;

        // Saves without a score dictionary get an empty one.
        if (data.endlessScoreDict == null)
        {
            data.endlessScoreDict = new System.Collections.Generic.Dictionary<int, EndlessScore>();
        }

        return data;
    }
}
