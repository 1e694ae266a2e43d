/*
 * On Awake, deletes three ES3 save keys once, guarded by a stored flag, then calls LoadFromFile on
 * each SaveData in the assigned list.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ProgressLoader : MonoBehaviour
{
    public List<SaveData> allMapSaves;
    void Awake()
    {
        AttemptDojoMapFix();
        LoadMapSaves();
    }

    private void LoadMapSaves()
    {
        for (int i = 0; i < allMapSaves.Count; i++)
        {
            allMapSaves[i].LoadFromFile();
        }
    }

    private void AttemptDojoMapFix()
    {
        if(ES3.Load<bool>("125DojoFixed", false))
        {
            Debug.Log("Dojo map already fixed");
            return;
        }
        Debug.Log("Fixing dojo map");
        ES3.DeleteKey("Map13SaveData");
        ES3.DeleteKey("Map13SaveDataMapState");
        ES3.DeleteKey("Map13SaveDataDiffMods");
        // Saved after the deletions, so the cleanup runs again on the next launch if an earlier
        // step fails.
        ES3.Save<bool>("125DojoFixed", true);
    }
}
