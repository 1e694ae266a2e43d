/*
 * Seeds Unity's global random state, so the same seed picks the same layout preset.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageConstructor : MonoBehaviour
{
    public List<StageLayoutPreset> layoutPresets;

    public void ConstructStage(StageData stage,int seed)
    {
        Random.InitState(seed);
        layoutPresets[Random.Range(0, layoutPresets.Count)].SetStageData(stage);
    }
}
