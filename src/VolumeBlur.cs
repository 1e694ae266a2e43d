using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.Rendering;

/// <summary>
/// Blurs the menu background with the URP depth of field override and fades a tint panel in or out
/// with it.
/// </summary>
public class VolumeBlur : MonoBehaviour
{
    private VolumeProfile volumeProfile;
    private DepthOfField depth;
    private DepthOfFieldModeParameter depthBokeh = new DepthOfFieldModeParameter(DepthOfFieldMode.Bokeh);
    private DepthOfFieldModeParameter depthOff = new DepthOfFieldModeParameter(DepthOfFieldMode.Off);

    public MoveablePanel tintPanel;
    private void Start()
    {
        volumeProfile = GetComponent<Volume>()?.profile;
        // Fails at Start when the profile has no DepthOfField, rather than on the first blur.
        if(!volumeProfile.TryGet(out depth)) throw new System.NullReferenceException(nameof(depth));
    }

    public void BlurScreen()
    {
        // A reset still waiting to turn the mode off must not turn this blur off.
        StopAllCoroutines();
        depth.mode = depthBokeh;
        // Ignoring time scale keeps the tween running while the game is paused, e.g. with
        // timeScale at 0.
        LeanTween.value(gameObject, OverrideFocalLength, 1, 110, 0.25f).setEaseInOutCirc().setIgnoreTimeScale(true);
        tintPanel.AnimateIn();
    }

    public void ResetBlur()
    {
        StartCoroutine(ReserBlurCo());
    }

    private IEnumerator ReserBlurCo()
    {
        // The tween reverses 110 to 1, then mode is turned off so no blur remains at focal
        // length 1.
        LeanTween.value(gameObject, OverrideFocalLength, 110, 1, 0.25f).setEaseInOutCirc().setIgnoreTimeScale(true);
        tintPanel.AnimateOut();
        yield return new WaitForSecondsRealtime(0.25f);
        depth.mode = depthOff;
        
    }

    private void OverrideFocalLength(float val)
    {
        depth.focalLength.Override(val);
    }
    
}
