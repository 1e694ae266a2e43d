/*
 * Moves the menu view between screens by giving one Cinemachine virtual camera a higher priority
 * than the rest, and activates the menu object for the target screen. The other menu objects are
 * turned off 1.5 seconds later, so both stay visible during the blend. A new switch cancels any
 * pending cleanup, so only the latest screen's object survives it. Each GoTo method pairs a camera
 * with a fixed index into menuObjList: 0 main, 1 play, 2 difficulty, 3 settings and 4 hallowed
 * grounds.
 */
using Cinemachine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuCameraController : MonoBehaviour
{
    public List<GameObject> menuObjList;
    int currentMenuObjIndex;

    public CinemachineVirtualCamera mainVirCam;
    public CinemachineVirtualCamera playVirCam;
    public CinemachineVirtualCamera playVirCam2;
    public CinemachineVirtualCamera difficultyVirCam;
    public CinemachineVirtualCamera settingsVirCam;
    public CinemachineVirtualCamera hallowedVirCam;
    public CinemachineVirtualCamera hallowedCenterVirCam;

    Coroutine menuObjCo;

    public void SwitchCameraTo(CinemachineVirtualCamera vcam)
    {
        if (vcam == null)
            return;
        ResetPriorities();
        // The chosen camera gets 10 and every listed camera is first set to 0, so the chosen one
        // takes over the blend.
        vcam.Priority = 10;
    }

    void ResetPriorities()
    {
        if (mainVirCam != null)
            mainVirCam.Priority = 0;
        if (playVirCam != null)
            playVirCam.Priority = 0;
        if (playVirCam2 != null)
            playVirCam2.Priority = 0;
        if (difficultyVirCam != null)
            difficultyVirCam.Priority = 0;
        if (settingsVirCam != null)
            settingsVirCam.Priority = 0;
        if (hallowedVirCam != null)
            hallowedVirCam.Priority = 0;
        if (hallowedCenterVirCam != null)
            hallowedCenterVirCam.Priority = 0;

    }

    public void GoToMain()
    {
        SwitchCameraTo(mainVirCam);
        SetMenuObj(0);
    }

    public void GoToPlay()
    {
        SwitchCameraTo(playVirCam);
        SetMenuObj(1);
    }

    public void GoToPlay2()
    {
        SwitchCameraTo(playVirCam2);
        SetMenuObj(1);

        // Switches to the second play camera, then to the first one a frame later, so Cinemachine
        // blends from one to the other.
        StartCoroutine(DelayedGoTo(playVirCam));
    }

    public void GoToDifficulty()
    {
        SwitchCameraTo(difficultyVirCam);
        SetMenuObj(2);
    }

    public void GoToSettings()
    {
        SwitchCameraTo(settingsVirCam);
        SetMenuObj(3);
    }

    public void GoToHallowedGrounds()
    {
        SwitchCameraTo(hallowedVirCam);
        SetMenuObj(4);
    }

    /// <summary>
    /// Changes only the camera and keeps the current menu object active.
    /// </summary>
    public void GoToHallowedSpirit()
    {
        SwitchCameraTo(hallowedCenterVirCam);
    }

    void SetMenuObj(int index)
    {
        currentMenuObjIndex = index;
        // The index must be within menuObjList.
        menuObjList[index].SetActive(true);
        if (menuObjCo != null)
            StopCoroutine(menuObjCo);
        menuObjCo = StartCoroutine(DisableMenuObjects());
    }

    IEnumerator DisableMenuObjects()
    {
        yield return new WaitForSeconds(1.5f);
        for (int i = 0; i < menuObjList.Count; i++)
        {
            // Reads the index when the delay ends, so it uses the latest screen.
            if (i != currentMenuObjIndex)
                menuObjList[i].SetActive(false);
        }
    }

    IEnumerator DelayedGoToMain()
    {
        yield return new WaitForEndOfFrame();
        GoToMain();
    }

    IEnumerator DelayedGoTo(CinemachineVirtualCamera cam)
    {
        yield return null;

        SwitchCameraTo(cam);
    }
}
