/*
 * Base class for components that share the player progress record. Start takes the record from a
 * PlayerProgLoader on the same GameObject, and SaveData writes the whole record to ES3 under one
 * key. Every subclass saves under that same key, so each one overwrites the full record.
 */
using UnityEngine;

public abstract class PlayerProgSaver : MonoBehaviour
{
    protected PlayerProgData myPlayerProgData;
    private string saveFileKey = "myPlayerProgress";

    private void Start()
    {
        GetData();
    }

    protected void GetData()
    {
        myPlayerProgData = GetComponent<PlayerProgLoader>().myPlayerProgData;
    }

    protected void SaveData()
    {
        ES3.Save(saveFileKey, myPlayerProgData);
    }
}
