/*
 * Zeroes the assigned stage's stage number and wave number once, when this component starts.
 */
using UnityEngine;

public class ChapterResetter : MonoBehaviour
{
    public StageData stageToReset;

    void Start()
    {
        ResetStage();
    }

    void ResetStage()
    {
        stageToReset.stageNumber = 0;
        stageToReset.waveNumber = 0;
    }
}
