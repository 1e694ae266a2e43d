/*
 * Tutorial progress component that saves itself to ES3 under its own key and loads back from that
 * key. When nothing is saved it returns a copy of the given object.
 */
using UnityEngine;

public class TutorialProgData : MonoBehaviour
{
    public string saveFileKey;
    public bool isUnlocked;
    public bool isCompleted;

    public static void SaveData(TutorialProgData data)
    {
        ES3.Save(data.saveFileKey, data);
    }

    public static TutorialProgData LoadData(TutorialProgData refData)
    {
        if (!ES3.KeyExists(refData.saveFileKey))
        {
            return Instantiate(refData);
        }

        TutorialProgData data = ES3.Load<TutorialProgData>(refData.saveFileKey);

        return data;
    }
}
