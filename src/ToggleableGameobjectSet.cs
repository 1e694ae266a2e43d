/*
 * Toggles two lists in opposite directions. Complete shows activeObjs and hides inactiveObjs,
 * incomplete does the reverse, and SetTo picks between them from a bool.
 */
using System.Collections.Generic;
using UnityEngine;

public class ToggleableGameobjectSet : MonoBehaviour
{
    public List<GameObject> activeObjs;
    public List<GameObject> inactiveObjs;

    public void SetTo(bool val)
    {
        if (val)
        {
            SetComplete();
        }
        else
        {
            SetIncomplete();
        }
    }

    public void SetIncomplete()
    {
        // Lists are set in order, so an object in both lists ends up shown here and hidden by
        // SetComplete.
        SetObjs(activeObjs, false);
        SetObjs(inactiveObjs, true);
    }

    public void SetComplete()
    {
        SetObjs(activeObjs, true);
        SetObjs(inactiveObjs, false);
    }

    void SetObjs(List<GameObject> objs, bool val)
    {
        for(int i = 0; i < objs.Count; i++)
        {
            objs[i].SetActive(val);
        }
    }
}
