/*
 * Sets the current quality level's render pipeline asset to selectedSetting, either at start when
 * setOnStart is true or whenever SetQuality is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class QualitySetter : MonoBehaviour
{
    public bool setOnStart = true;
    public UnityEngine.Rendering.RenderPipelineAsset selectedSetting;

    void Start()
    {
        if (setOnStart) SetQuality();
    }

    public void SetQuality()
    {
        QualitySettings.renderPipeline = selectedSetting;
    }
}
