/*
 * Switches RenderSettings.skybox between the normal and event materials, then refreshes the
 * ambient lighting. The other public methods run single steps of that refresh, or save and restore
 * the ambient probe, so each can be called on its own.
 */
using UnityEngine;

public class EventSkyboxSetter : EventSwitcher
{
    public Material normalSkybox;
    public Material eventSkybox;
    public UnityEngine.Rendering.SphericalHarmonicsL2 probe;

    protected override void SetNormal()
    {
        RenderSettings.skybox = normalSkybox;

        ResetLighting();

    }

    protected override void SetEvent()
    {
        RenderSettings.skybox = eventSkybox;

        ResetLighting();

    }

    /// <summary>
    /// Switches the ambient mode to Custom and back to Skybox both before and after
    /// DynamicGI.UpdateEnvironment regenerates environment lighting from the current skybox.
    /// </summary>
    public void ResetLighting()
    {
        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Custom;
        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Skybox;
        DynamicGI.UpdateEnvironment();
        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Custom;
        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Skybox;
    }

    public void Test1()
    {
        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Custom;
    }

    public void Test2()
    {
        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Skybox;
    }

    public void SaveProbe()
    {
        // Snapshot of the current ambient probe, which SetProbe writes back.
        probe = RenderSettings.ambientProbe;
    }

    public void SetProbe()
    {
        RenderSettings.ambientProbe = probe;
    }

    public void UpdateEnvironment()
    {
        DynamicGI.UpdateEnvironment();
    }

}
