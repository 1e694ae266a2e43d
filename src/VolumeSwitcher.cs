/*
 * Shows the regular volume object in the normal state and the event volume object during events,
 * keeping one of them active and the other inactive.
 */
using UnityEngine;

public class VolumeSwitcher : EventSwitcher
{
    public GameObject regularVolumeObj;
    public GameObject eventVolumeObj;

    protected override void SetNormal()
    {
        regularVolumeObj.SetActive(true);
        eventVolumeObj.SetActive(false);
    }

    protected override void SetEvent()
    {
        regularVolumeObj.SetActive(false);
        eventVolumeObj.SetActive(true);
    }

}
