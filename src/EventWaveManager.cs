/*
 * Runs the start and end of an event wave. StartEvent shows the mod cards and panel and hooks
 * EndEvent to the wave manager's end-of-wave event. EndEvent grants blessings, makes permanent
 * enemy mods stick, clears the rest and unhooks itself. A quick restart unhooks EndEvent without
 * running it.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class EventWaveManager : MonoBehaviour
{
    public static EventWaveManager I;

    [HideInInspector] public EliteSpawner titanSpawner;
    [HideInInspector] public EventModHandler modHandler;

    public bool waveIsEvent = false;

    [SerializeField] MoveablePanel eventPanel;

    void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
        titanSpawner = GetComponent<EliteSpawner>();
        modHandler = GetComponent<EventModHandler>();
    }

    void Start()
    {
        CheckpointLoader.I.onQuickRestart += RemoveEventListener;
    }

    public event System.Action onEventWaveStart;
    public void StartEvent()
    {
        // Checking the flag first keeps EndEvent from being subscribed twice if StartEvent runs
        // again during an event.
        if (!waveIsEvent)
            WaveManager.I.onEndWave += EndEvent;

        waveIsEvent = true;

        MasterAudio.PlaySoundAndForget("EVENT Start");
        UpgradeTreePanel.I.DisablePanel();
        modHandler.ShowEventMods();
        eventPanel.AnimateIn();

        onEventWaveStart?.Invoke();
    }

    public event System.Action onEventWaveEnd;
    public void EndEvent()
    {

        waveIsEvent = false;
        TileBlesser.I.AddBlessings(TileBlesser.I.blessingsPerStage);
        MasterAudio.PlaySoundAndForget("EVENT End");
        // Must come before ClearEventMod, which nulls the enemy mod list this reads.
        modHandler.ApplyPermanentEnemyMods();
        modHandler.ClearEventMod();
        WaveManager.I.onEndWave -= EndEvent;
        eventPanel.AnimateOut(); 

        onEventWaveEnd?.Invoke();
    }

    void RemoveEventListener()
    {
        waveIsEvent = false;
        eventPanel.AnimateOut();
        WaveManager.I.onEndWave -= EndEvent;
    }

    private void OnDestroy()
    {
        CheckpointLoader.I.onQuickRestart -= RemoveEventListener;
    }
}
