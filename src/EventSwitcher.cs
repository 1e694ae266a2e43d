using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base for components that show a normal look or an event look depending on whether the current
/// wave is an event wave. At Start it optionally applies the normal state, then subscribes to wave
/// start, wave end, checkpoint loads and the breach-effects setting; OnDestroy removes these same
/// subscriptions. Subclasses supply SetNormal and SetEvent, and the event look is applied only
/// while the breach-effects setting is on.
/// </summary>
public abstract class EventSwitcher : MonoBehaviour
{
    public bool initOnStart = true;

    public virtual void Start()
    {
        if (initOnStart)
        {
            SetNormal();
        }

        EventWaveManager.I.onEventWaveStart += AttemptSetEvent;
        EventWaveManager.I.onEventWaveEnd += SetNormal;

        // A checkpoint load can land mid-wave, so the state is rechecked against the restored
        // wave.
        CheckpointLoader.I.onLoadCheckpoint += CheckWave;

        CanvasPanelManager.I.settingsManager.onShowBreachEffectsToggled += HandleSettingsChanged;
    }

    /// <summary>
    /// Overridable default that applies the normal state.
    /// </summary>
    protected virtual void HandleInitialization()
    {
        SetNormal();
    }

    void AttemptSetEvent()
    {
        if (!SettingsManager.showBreachEffects)
        {
            return;
        }

        SetEvent();
    }

    void HandleSettingsChanged()
    {
        if (SettingsManager.showBreachEffects && EventWaveManager.I.waveIsEvent)
        {
            SetEvent();
        }
        else
        {
            SetNormal();
        }
    }

    void CheckWave()
    {
        if (gameObject.activeSelf)
        {
            // Coroutines cannot start on an inactive object, so inactive switchers skip the
            // recheck.
            StartCoroutine(DelayedCheckWave());
        }
    }

    IEnumerator DelayedCheckWave()
    {
        yield return null;
        //check one frame late to make sure the last wave hasn't already switched us back to normal before checking

        if (!SettingsManager.showBreachEffects || !EventWaveManager.I.waveIsEvent)
        {
            SetNormal();
        }
        else
        {
            SetEvent();
        }
    }


    protected abstract void SetNormal();
    protected abstract void SetEvent();


    void OnDestroy()
    {
        EventWaveManager.I.onEventWaveStart -= AttemptSetEvent;
        EventWaveManager.I.onEventWaveEnd -= SetNormal;

        CanvasPanelManager.I.settingsManager.onShowBreachEffectsToggled -= HandleSettingsChanged;

        CheckpointLoader.I.onLoadCheckpoint -= CheckWave;
    }
}
