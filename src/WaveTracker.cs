using System.Collections;
using UnityEngine;
using TMPro;

/// <summary>
/// HUD tracker of the stage and wave about to be played, both counted from 1. In endless mode the
/// stage is EndlessModeManager's running stage count.
/// </summary>
public class WaveTracker : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI stageTmp;
    [SerializeField] private TextMeshProUGUI waveTmp;

    public void UpdateTracker()
    {
        StartCoroutine(DelayedUpdate());
    }

    private IEnumerator DelayedUpdate()
    {
        // Read at the end of the frame, so a wave number set later in the same frame (a loaded
        // endless save) is the one shown.
        yield return new WaitForEndOfFrame();

        StageData level = WaveManager.I.selectedLevel;
        if (EndlessModeManager.I.isInEndlessMode)
            stageTmp.SetText(EndlessModeManager.I.stageNumber.ToString());
        else
            stageTmp.SetText((level.stageNumber + 1) + "/" + level.stages.Count);

        waveTmp.SetText((level.waveNumber + 1) + "/" + level.GetCurrentStage().waves.Count);
    }
}
