/*
 * Waits one frame after start, then calls ES3.CreateBackup with its default settings and logs that
 * the backup was made.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SaveFileBackupCreator : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(DelayedBackup());
    }

    private IEnumerator DelayedBackup()
    {
        // The one-frame delay puts the backup after the first frame's Start calls.
        yield return null;
        CreateBackup();
    }

    private void CreateBackup()
    {
        ES3.CreateBackup();
        Debug.Log("save file backup created");
    }
}
