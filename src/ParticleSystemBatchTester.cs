/*
 * Swaps and replays effects under a set of transforms. ReplaceObjects clears each listed
 * transform's children and spawns the prefab at local Z 5. PlayPs deactivates every target for one
 * frame and then reactivates them, so components that start on enable run again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticleSystemBatchTester : MonoBehaviour
{
    public GameObject newPs;
    public List<Transform> tList;

    public void ReplaceObjects()
    {
        for (int i = 0; i < tList.Count; i++)
        {
            ClearTransform(tList[i]);
            GameObject thing = Instantiate(newPs, tList[i]);
            thing.transform.localPosition = new Vector3(0, 0, 5f);
        }
    }

    public void PlayPs()
    {
        StartCoroutine(Play());
    }

    private IEnumerator Play()
    {

        for (int i = 0; i < tList.Count; i++)
        {
            tList[i].gameObject.SetActive(false);
        }

        yield return null;

        for (int i = 0; i < tList.Count; i++)
        {
            tList[i].gameObject.SetActive(true);
        }
    }

    private void ClearTransform(Transform t)
    {
        foreach (Transform child in t)
        {
            // Destroy is deferred to the end of the frame, so the children being enumerated are
            // not removed while the loop runs.
            Destroy(child.gameObject);
        }
    }
}
