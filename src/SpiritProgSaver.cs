/*
 * Provides a shared static save that writes spirit progress to ES3 under the spirit's own key.
 */
using UnityEngine;

public abstract class SpiritProgSaver : MonoBehaviour
{
    public static void SaveData(SpiritProgData progData)
    {
        ES3.Save(progData.saveFileKey, progData);
    }
    
}
