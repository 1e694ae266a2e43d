/*
 * Toggles two groups of objects as a pair: SetComplete shows completeObjs and hides
 * incompleteObjs, and SetIncomplete does the reverse.
 */
using System.Collections.Generic;
using UnityEngine;

public class CompletionIndicator : MonoBehaviour
{
    public List<GameObject> completeObjs;
    public List<GameObject> incompleteObjs;
    
    public void SetIncomplete()
    {
        SetObjs(completeObjs, false);
        SetObjs(incompleteObjs, true);
    }

    public void SetComplete()
    {
        SetObjs(completeObjs, true);
        SetObjs(incompleteObjs, false);
    }

    void SetObjs(List<GameObject> objs, bool val)
    {
        for (int i = 0; i < objs.Count; i++)
        {
            objs[i].SetActive(val);
        }
    }
}
