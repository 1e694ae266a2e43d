/*
 * Applies the inspector-set limit as Application.targetFrameRate on Awake; two other methods
 * switch vsync off or on.
 */
using UnityEngine;

public class FrameLimiter : MonoBehaviour
{
    public int limit;
    private void Awake()
    {
        LimitFrameRate();
    }

    public void LimitFrameRate()
    {
        Application.targetFrameRate = limit;
    }
    public void DisableVsync()
    {
        QualitySettings.vSyncCount = 0;
    }
    public void EnableVsync()
    {
        QualitySettings.vSyncCount = 1;
    }
}
