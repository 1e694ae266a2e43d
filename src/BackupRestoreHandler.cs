/*
 * On start, tries to load the saved player progress and, if that load throws for any reason, asks
 * ES3 to restore the backup of the save file and logs the outcome.
 */
using UnityEngine;

public class BackupRestoreHandler : MonoBehaviour
{
    void Start()
    {
        AttemptBackupRestore();
    }

    private void AttemptBackupRestore()
    {
        try
        {
            // The loaded value is discarded; the call only tests whether the stored progress can
            // be read.
            ES3.Load<PlayerProgData>("myPlayerProgress");
        }
        catch
        {
            if (ES3.RestoreBackup("SaveFile.es3"))
            {
                Debug.Log("Backup restored.");
            }
            else
            {
                Debug.Log("Backup could not be restored as no backup exists.");
            }
        }
    }
}
