/*
 * Sets every listed object active to eventStatus during an event wave and to its opposite
 * otherwise, so a false eventStatus hides them during events.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventActiveSwitcher : EventSwitcher
{
    public bool eventStatus = false;
    public List<GameObject> objects;

    protected override void SetEvent()
    {
        for (int i = 0; i < objects.Count; i++)
        {
            objects[i].SetActive(eventStatus);
        }
    }

    protected override void SetNormal()
    {
        for (int i = 0; i < objects.Count; i++)
        {
            objects[i].SetActive(!eventStatus);
        }
    }
}
