/*
 * Tries to load progression-reward data at start, and if loading throws, shows the error object
 * and rethrows the exception. DelayedHandle repeats the same check after three frames, and
 * DeleteFile removes the save file through ES3.
 */
using System.Collections;
using UnityEngine;

public class CorruptedSaveHandler : MonoBehaviour
{
    public GameObject errorObj;
    public ProgReward testReward;

    void Start()
    {
        try
        {
            ProgRewardLoader.LoadData(testReward);
        }
        catch (System.Exception)
        {
            errorObj.SetActive(true);
            throw;
        }
    }

    IEnumerator DelayedHandle()
    {
        yield return null;
        yield return null;
        yield return null;

        try
        {
            ProgRewardLoader.LoadData(testReward);
        }
        catch (System.Exception)
        {
            errorObj.SetActive(true);
            throw;
        }
    }

    public void DeleteFile()
    {
        ES3.DeleteFile();
    }
}
