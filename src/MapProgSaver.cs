/*
 * Writes the given map progress object to ES3 under its own saveFileKey, replacing any earlier
 * save.
 */
using UnityEngine;

public class MapProgSaver : MonoBehaviour
{
    public static void SaveData(MapProgData refData)
    {
        ES3.Save(refData.saveFileKey, refData);
    }
}
