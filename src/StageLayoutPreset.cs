/*
 * Fills the first stage of a StageData with one wave per entry in myWaves, choosing a random
 * template of the matching type and creating a wave from it. Existing waves are cleared first, so
 * calling it again replaces rather than appends.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "New Stage Preset", menuName = "Endless Mode Data/Stage Layout Preset")]
public class StageLayoutPreset : ScriptableObject
{
    public List<EndlessWaveType> myWaves;
    //Wave Templates
    public List<BasicEndlessWave> basicWaves;
    public List<BasicEndlessWave> breachWaves;
    public List<BasicEndlessWave> flierOnlyWaves;
    public List<BasicEndlessWave> groundOnlyWaves;

    public void SetStageData(StageData stageData)
    {
        stageData.stages[0].waves.Clear();
        for (int i = 0; i < myWaves.Count; i++)
        {
            EndlessWave endlessWave;

            // Each template list named by myWaves must be non-empty; an unlisted wave type stops
            // filling early, keeping the waves already added.
            switch (myWaves[i])
            {
                case EndlessWaveType.Basic:
                    endlessWave = basicWaves[Random.Range(0, basicWaves.Count)];
                    break;
                case EndlessWaveType.Breach:
                    endlessWave = breachWaves[Random.Range(0, breachWaves.Count)];
                    break;
                case EndlessWaveType.FlierOnly:
                    endlessWave = flierOnlyWaves[Random.Range(0, flierOnlyWaves.Count)];
                    break;
                case EndlessWaveType.GroundOnly:
                    endlessWave = groundOnlyWaves[Random.Range(0, groundOnlyWaves.Count)];
                    break;
                default:
                    return;
            }

            stageData.stages[0].waves.Add(endlessWave.CreateWave());
        }
       
    }
}
