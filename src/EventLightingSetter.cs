/*
 * Fades a Light between normal and event colour and intensity when the event-wave state changes.
 * Each switch stops the previous colour coroutine and starts SetColor, which in turn restarts a
 * separate SetIntensity coroutine, so colour and intensity fade in parallel and a new switch
 * replaces both. The Immediate methods set the target values at once and leave any running fade
 * alone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventLightingSetter : EventSwitcher
{
    Light myLight;

    public Color normalColor;
    public float normalIntensity;

    public Color eventColor;
    public float eventIntensity;
    public float transitionSpeed = 3;

    /// <summary>
    /// The colour fade is tracked here, so a new switch stops the previous colour fade.
    /// </summary>
    Coroutine myCoroutine = null;
    /// <summary>
    /// Tracks the intensity fade so that SetColor can stop the previous one before starting its
    /// own.
    /// </summary>
    Coroutine intensityCoroutine = null;

    public void Awake()
    {
        myLight = GetComponent<Light>();
    }

    public void SetNormalImmediate()
    {
        GetComponent<Light>().color = normalColor;
        GetComponent<Light>().intensity = normalIntensity;
    }

    public void SetEventImmediate()
    {
        GetComponent<Light>().color = eventColor;
        GetComponent<Light>().intensity = eventIntensity;
    }

    protected override void SetNormal()
    {
        if (myCoroutine != null)
        {
            StopCoroutine(myCoroutine);
        }

        myCoroutine = StartCoroutine(SetColor(normalColor, normalIntensity));
    }

    protected override void SetEvent()
    {
        if (myCoroutine != null)
        {
            StopCoroutine(myCoroutine);
        }

        myCoroutine = StartCoroutine(SetColor(eventColor, eventIntensity));
    }

    IEnumerator SetColor(Color newColor, float newIntensity)
    {
        if (intensityCoroutine != null)
        {
            StopCoroutine(intensityCoroutine);
        }
        intensityCoroutine = StartCoroutine(SetIntensity(newIntensity));
        while (myLight.color != newColor)
        {
            // Each frame moves a deltaTime*transitionSpeed fraction of the remaining gap; for
            // example, with a speed of 3 at 60 fps each frame covers 5% of the gap, so the fade
            // slows as it nears the target.
            myLight.color = Color.Lerp(myLight.color, newColor, Time.deltaTime * transitionSpeed);
            yield return null;
        }
    }

    IEnumerator SetIntensity(float newIntensity)
    {
        // The loop stops once intensity is within 0.01 of the target, which a fractional lerp
        // would otherwise only approach.
        while(Mathf.Abs(myLight.intensity - newIntensity) > 0.01) //value close enough to target
        {
            myLight.intensity = Mathf.Lerp(myLight.intensity, newIntensity, Time.deltaTime * transitionSpeed);
            yield return null;
        }
    }

}
