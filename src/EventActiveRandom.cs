/*
 * During an event wave, hides every listed object and then shows one picked at random; in the
 * normal state all of them stay hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventActiveRandom : EventSwitcher
{
    public List<GameObject> objs = new List<GameObject>();

    protected override void SetEvent()
    {
        ResetAll();

        objs[Random.Range(0, objs.Count)].SetActive(true);
    }

    protected override void SetNormal()
    {
        ResetAll();
    }

    void ResetAll()
    {
        for (int i = 0; i < objs.Count; i++)
        {
            objs[i].SetActive(false);
        }
    }
}
