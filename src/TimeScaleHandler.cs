/*
 * Manages game speed. Fast-forward can be toggled only during an unpaused wave, pause sets the
 * time scale to zero, and standby keeps normal speed between waves, at game end and on checkpoint
 * load. isFast keeps the player's choice through standby, so starting a wave or unpausing mid-wave
 * brings back fast speed if it was on.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeScaleHandler : MonoBehaviour
{
    public int fastScale;
    public GameObject enabledBtn;
    public GameObject disabledBtn;
    public bool debugging;
    private bool isFast;

    void Start()
    {
        // In debugging mode only the buttons show the enabled state; the time scale and isFast
        // stay as they are.
        if (debugging)
        {
            enabledBtn.SetActive(true);
            disabledBtn.SetActive(false);
        }
        else
        {
            DisableFF();
        }

        WaveManager.I.onEndWave += EnterStandby;
        WaveManager.I.onStartWave += LeaveStandby;
        GameEndHandler.I.onGameEnd += EnterStandby;
        CheckpointLoader.I.onLoadCheckpoint += EnterStandby;
    }

    public void ToggleFF()
    {
        // A time scale of 0 means paused, so the toggle is ignored while paused or between waves.
        if (!WaveManager.I.waveHasStarted || Time.timeScale == 0)
        {
            return;
        }

        if (isFast)
        {
            DisableFF();
        }
        else
        {
            EnableFF();
        }
    }

    public void EnableFF()
    {
        // fastScale is an int; for example, 2 doubles the game speed.
        Time.timeScale = fastScale;
        enabledBtn.SetActive(true);
        disabledBtn.SetActive(false);   
        isFast = true;
    }

    public void DisableFF()
    {
        Time.timeScale = 1;
        enabledBtn.SetActive(false);
        disabledBtn.SetActive(true);
        isFast = false; 
    }

    private void EnterStandby()
    {
        // Unlike DisableFF, this leaves isFast and the buttons untouched.
        Time.timeScale = 1;
    }

    private void LeaveStandby()
    {
        if (isFast)
        {
            EnableFF();
        }
        else
        {
            DisableFF();
        }
    }

    public void EnablePause()
    {
        Time.timeScale = 0;
    }

    public void DisablePause()
    {
        // Unpausing between waves returns to normal speed; mid-wave, it restores whichever speed
        // isFast records.
        if (!WaveManager.I.waveHasStarted)
        {
            EnterStandby();
        }
        else
        {
            LeaveStandby();
        }
    }

    private void OnDestroy()
    {
        WaveManager.I.onEndWave -= EnterStandby;
        WaveManager.I.onStartWave -= LeaveStandby;
        GameEndHandler.I.onGameEnd -= EnterStandby;
        CheckpointLoader.I.onLoadCheckpoint -= EnterStandby;
    }
}
