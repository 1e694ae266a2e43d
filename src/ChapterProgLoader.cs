using UnityEngine;

public class ChapterProgLoader : MonoBehaviour
{
    public static ChapterProgData LoadData(ChapterProgData refData)
    {
        if (!ES3.KeyExists(refData.saveFileKey))
        {
            // Returns a copy so the asset is not changed when no save exists.
            return Instantiate(refData);
        }

        ChapterProgData data = ES3.Load<ChapterProgData>(refData.saveFileKey);

        // Needed because loading this removes the reference to the maps in unity I think
        data.maps = refData.maps;
        data.initialMapCt = refData.initialMapCt;

        return data;
    }
}
