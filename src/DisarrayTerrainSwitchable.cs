/*
 * One frame after Start, this activates disarrayObj and deactivates normalObj when the difficulty
 * is in disarray, and does the reverse otherwise. Either object may be left unset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DisarrayTerrainSwitchable : MonoBehaviour
{
    public GameObject normalObj;
    public GameObject disarrayObj;
    
    void Start()
    {
        StartCoroutine(CheckForDisarray());
    }

    private IEnumerator CheckForDisarray()
    {
        yield return null;

        bool isInDisarray = DifficultyManager.I.IsInDisarray();
            
        if (normalObj != null)
        {
            normalObj.SetActive(!isInDisarray);
        }

        if (disarrayObj != null)
        {
            disarrayObj.SetActive(isInDisarray);
        }
    }
}
