using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the waves of the selected level: starts a wave, ends it once EnemyCollection reports no
/// enemies, moves on to the next wave and stage, opens the chaos breach before each stage's last
/// wave, and ends the level in victory or, in endless mode, in a new endless stage. It also hosts
/// coroutines for ScriptableObjects and EnemyCollection, so it never stops all of its coroutines.
/// </summary>
public class WaveManager : MonoBehaviour
{
    public static WaveManager I;

    public StageData selectedLevel;

    [HideInInspector] public bool waveHasStarted;

    /// <summary>
    /// Set when the level's final wave ends, so onEndWave listeners do not read the indices left
    /// on that wave as the start of a new stage.
    /// </summary>
    [HideInInspector] public bool levelWon;

    /// <summary>
    /// Set by CountEventMod: a fraction added to every regular pack of the next wave, so 0.25
    /// spawns 25 % more. It is applied to a copy of the wave, never to the stage asset.
    /// </summary>
    [HideInInspector] public float countModifier;

    [SerializeField] private EnemyPreview enemyPreview;
    [SerializeField] private WaveTracker waveTracker;

    public event System.Action onStartWave;
    public event System.Action onPreEndWave;
    public event System.Action onEndWave;

    /// <summary>
    /// True from the start of a breach until its mods are chosen; the wave cannot start before.
    /// </summary>
    bool breachModPending;

    /// <summary>
    /// The level that has ended (a victory, a skipped tutorial or a defeat): a wave of it that still
    /// runs never ends. Endless mode after a victory plays another level.
    /// </summary>
    StageData endedLevel;

    void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
        EnemyCollection.onNoEnemies += EndWave;
    }

    void Start()
    {
        EventWaveManager.I.onEventWaveStart += SetBreachPending;
        EventModHandler.I.onModApplied += ClearBreachPending;
        GameEndHandler.I.onGameEnd += SetLevelEnded;
    }

    /// <summary>
    /// Sets the stage and wave to play next. Landing on a stage's last wave (a checkpoint or a
    /// saved game) opens its breach again, with the saved mod choices if there are any.
    /// </summary>
    public void SetStage(int stage, int wave)
    {
        selectedLevel.stageNumber = stage;
        selectedLevel.waveNumber = wave;
        waveHasStarted = false;

        if (IsLastWaveOfStage())
        {
            EventWaveManager.I.StartEvent();
        }

        enemyPreview.FillPanel();
        waveTracker.UpdateTracker();
    }

    /// <summary>
    /// Ignored while a wave runs, once the player is dead, or while a breach mod is still to be
    /// chosen. The flag is set before onStartWave so its listeners see the wave as started.
    /// </summary>
    public void StartWave()
    {
        if (waveHasStarted || !GameEndHandler.I.playerIsAlive || (EventWaveManager.I.waveIsEvent && breachModPending))
        {
            return;
        }

        Wave wave = GetWaveToSpawn();
        EnemyCollection.leftToSpawn = CountEnemies(wave);

        waveHasStarted = true;
        enemyPreview.SetVideoPlayers(false);
        onStartWave?.Invoke();

        SpawnManager.I.StartSpawning(wave);
    }

    /// <summary>
    /// Shows the wave preview again, so enemies added by a breach mod are counted in it.
    /// </summary>
    public void EnablePreviewPanel()
    {
        enemyPreview.gameObject.SetActive(true);
        enemyPreview.FillPanel();
    }

    /// <summary>
    /// Raised by EnemyCollection once nothing is left to spawn and no enemy remains. After the
    /// final wave of the final stage the indices stay on that wave, so onEndWave listeners that
    /// index the stage list still find it; endless mode instead builds a new stage first.
    /// </summary>
    void EndWave()
    {
        if (selectedLevel == endedLevel)
        {
            return;
        }

        waveHasStarted = false;

        bool isEndless = EndlessModeManager.I.isInEndlessMode;
        if (!isEndless)
        {
            selectedLevel.AddWaveSouls();
        }

        ScoreManager.I.IncrementScore();

        bool isVictory = !isEndless && selectedLevel.stageNumber == selectedLevel.stages.Count - 1 && IsLastWaveOfStage();
        if (isVictory)
        {
            levelWon = true;
            GameEndHandler.I.HandleVictory();
        }
        else
        {
            selectedLevel.IncrementWave();
            if (selectedLevel.stageNumber >= selectedLevel.stages.Count)
            {
                EndlessModeManager.I.HandleNewStage();
            }
        }

        onPreEndWave?.Invoke();
        onEndWave?.Invoke();

        if (isVictory)
        {
            return;
        }

        // After onEndWave, so the EndEvent that StartEvent subscribes does not run at once.
        if (IsLastWaveOfStage())
        {
            EventWaveManager.I.StartEvent();
        }

        enemyPreview.FillPanel();
        waveTracker.UpdateTracker();
    }

    bool IsLastWaveOfStage()
    {
        return selectedLevel.waveNumber == selectedLevel.GetCurrentStage().waves.Count - 1;
    }

    /// <summary>
    /// A copy of the current wave with countModifier applied to the regular packs.
    /// </summary>
    Wave GetWaveToSpawn()
    {
        Wave current = selectedLevel.GetCurrentWave();
        Wave wave = new Wave { packs = new List<Pack>(), elites = current.elites, waveSouls = current.waveSouls };

        foreach (Pack p in current.packs)
        {
            wave.packs.Add(new Pack
            {
                icon = p.icon,
                enemyType = p.enemyType,
                amountToSpawn = Mathf.RoundToInt(p.amountToSpawn * (1 + countModifier)),
                timeBetweenSpawns = p.timeBetweenSpawns,
                spawnDelay = p.spawnDelay
            });
        }

        return wave;
    }

    /// <summary>
    /// Packs, elites, and during a breach the event enemies that SpawnManager adds.
    /// </summary>
    int CountEnemies(Wave wave)
    {
        int count = 0;
        foreach (Pack p in wave.packs) count += p.amountToSpawn;
        foreach (Pack p in wave.elites) count += p.amountToSpawn;

        if (EventWaveManager.I.waveIsEvent)
        {
            foreach (SpawnEnemiesMod.EnemyCounts e in SpawnManager.I.eventEnemies) count += e.count;
        }

        return count;
    }

    void SetBreachPending()
    {
        breachModPending = true;
    }

    void ClearBreachPending()
    {
        breachModPending = false;
    }

    void SetLevelEnded()
    {
        endedLevel = selectedLevel;
    }

    void OnDestroy()
    {
        EnemyCollection.onNoEnemies -= EndWave;
        EventWaveManager.I.onEventWaveStart -= SetBreachPending;
        EventModHandler.I.onModApplied -= ClearBreachPending;
        GameEndHandler.I.onGameEnd -= SetLevelEnded;
    }
}
