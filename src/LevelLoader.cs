using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a running game from level or challenge data; order matters because later steps read state
/// set by earlier ones.
/// </summary>
public class LevelLoader : MonoBehaviour
{
    public PlaylistSelector playlistSelector;
    public MapLoader mapLoader;
    public ProgressSaver progressSaver;
    public LevelData currentLevel;

    DifficultySettings currentDifficulty;

    public void LoadLevel(LevelData level, DifficultySettings difficulty, List<DifficultyModifier> diffMods)
    {
        // Tutorials skip flier path setup.
        if(!level.isTutorial)
        {
            // set up waypoint path for the day, changes each time we select a new level
            level.saveData.SetFlierPaths(diffMods);
        }

        // set our map and load the level
        LoadMap(level.map);

        // set our level selection data
        SetStage(level.stageData, 0, 0);

        // instantiate the terrain for the map
        LoadTerrain(level.terrainObjs);
        
        // set our default values for saved data
        SetDefaultValues();

        // set the level difficulty
        SetDifficulty(difficulty);

        if(level.isTutorial)
        {
            SetTutorial(level);
        }

        // set up score handler for a new game
        ScoreManager.I.HandleNewGame();

        // give it our save components so it can sync all changes automatically
        progressSaver.SetSaveFile(level.saveData);

        // set the current level
        currentLevel = level;

        // set the current difficulty
        currentDifficulty = difficulty;
    }

    /// <summary>
    /// Restores a level mid-run from its save data instead of the defaults.
    /// </summary>
    public void LoadSavedLevel(LevelData level)
    {
        // get our saved data
        SaveData saveData = level.saveData;

        if(!level.isTutorial)
        {
            // set up waypoint path for the day, loaded fomr the last time this level was played
            level.saveData.SetFlierPaths(level.saveData.selectedDiffModifiers);
        }

        // setup tile tiers if we're entering an upgrade
        SetTileTiers(saveData);

        // load the map from the saved data
        LoadMap(saveData.mapState);

        // set our selected difficulty settings
        SetSavedDifficulty(saveData);

        // set our resource counts
        SetResources(saveData.soulCount, saveData.lifeCount, saveData.blessingCount);

        // set our level selection data, or start endless if this is an endless mode save
        if(saveData.isInEndlessMode)
        {
            LoadEndlessMode(saveData);
        }
        else
        {
            SetStage(level.stageData, saveData.currentStage, saveData.currentWave);
        }

        // instantiate our terrain
        LoadTerrain(level.terrainObjs);

        // set our elite mods if there are any
        SetEliteMods(saveData.eliteMods);

        // load the score data
        ScoreManager.I.LoadScoreData(saveData);

        // give it our save components so it can sync all changes automatically
        progressSaver.SetSaveFile(level.saveData);

        // set the current level
        currentLevel = level;

        // set the current difficulty
        currentDifficulty = saveData.selectedDifficulty;
    }

    // loads our currently selected level without taking any additional inputs from caller script
    public void LoadRestart()
    {
        // set map and load it
        LoadMap(currentLevel.map);

        // set default stage and wave counts
        SetStage(currentLevel.stageData, 0, 0);

        // set the default values for everything else
        SetDefaultValues();

        // set the selected difficulty settings
        SetDifficulty(currentDifficulty);
    }

    /// <summary>
    /// Reloads saved run state within the current level; stage data, playlist and difficulty stay
    /// as they are.
    /// </summary>
    public void LoadCheckpoint(SaveData saveData)
    {
        // get the saved map layout and download it
        LoadMap(saveData.mapState);

        // set saved resource counts
        SetResources(saveData.soulCount, saveData.lifeCount, saveData.blessingCount);

        // set saved level selection data
        SetStage(saveData.currentStage, saveData.currentWave);

        // set saved tile tiers
        SetTileTiers(saveData);

        // set saved elite mods
        SetEliteMods(saveData.eliteMods);

        // set saved score
        ScoreManager.I.LoadScoreData(saveData);
    }

    public void LoadMap(MapScriptable map)
    {
        // set our map to be loaded
        mapLoader.map = map;

        // re instantiate tile references and internal functionality
        mapLoader.LoadMap();

        // set our game running state in case it was disabled
        GameEndHandler.I.SetGameInProgress();

        // reset any spawner references or data in case they persisted
        SpawnManager.I.Reset();
    }

    /// <summary>
    /// Sets the stage data before the stage index so the wave manager and playlist use the new
    /// level.
    /// </summary>
    void SetStage(StageData stageData, int currentStage, int currentWave)
    {
        // set our selected level
        WaveManager.I.selectedLevel = stageData;

        // set our map and wave count
        WaveManager.I.SetStage(currentStage, currentWave);

        // initialize the wave playlist to be played from
        playlistSelector.SelectPlaylist();
    }

    /// <summary>
    /// Only moves stage and wave indices; the stage data and playlist stay unchanged.
    /// </summary>
    void SetStage(int currentStage, int currentWave)
    {
        WaveManager.I.SetStage(currentStage, currentWave);
    }

    void LoadTerrain(List<GameObject> terrainObjs)
    {
        // spawn in terrain levels
        for (int i = 0; i < terrainObjs.Count; i++)
        {
            // Spawned with no parent, so the objects live in the active scene.
            Instantiate(terrainObjs[i]);
        }
    }

    public void LoadDisarrayTerrain()
    {
        LoadTerrain(currentLevel.disarrayObjs);
    }

    /// <summary>
    /// Selects the endless stage in place of the level's, so a saved breach wave opens with the
    /// endless cards.
    /// </summary>
    void LoadEndlessMode(SaveData save)
    {
        // initialize endless mode with the seed and total stage count
        EndlessModeManager.I.InitializeEndlessMode(save.endlessSeed, save.endlessStageTotal);
        
        // select the wave we're on
        SetStage(WaveManager.I.selectedLevel, 0, save.endlessWaveNum);

        // set the scaling to be at the correct level
        EndlessScaler.I.LoadScalingData(save);
    }

    void SetDefaultValues()
    {
        TileTierHandler.I.Reset();
        EventModHandler.I.Reset();
    }

    void SetTileTiers(SaveData save)
    {
        TileTierHandler.I.SetTiers(save.fireTier, save.lightningTier, save.windTier);
    }

    void SetResources(int soulCount, int lifeCount, int blessings)
    {
        // Souls are assigned before the resource manager reset runs.
        ResourceManager.I.souls.Count = soulCount;
        ResourceManager.I.Reset();
        LifeTracker.I.SetTo(lifeCount);
        // The blessing label is refreshed by hand since assigning the field does not update it.
        TileBlesser.I.blessingsLeft = blessings;
        TileBlesser.I.UpdateTmp();
    }

    // set default difficulty without diabolical modifiers
    void SetDifficulty(DifficultySettings difficulty)
    {
        DifficultyManager.I.selectedSettings = difficulty;
        DifficultyManager.I.ApplyDifficultyClean();
    }

    // we're using a load save, apply difficulty without a stage modifier since that's already saved, add diablo mods
    void SetSavedDifficulty(SaveData saveData)
    {
        // Applies the base difficulty and then the saved modifiers, so new-game modifiers are not
        // applied a second time.
        DifficultyManager.I.selectedSettings = saveData.selectedDifficulty;
        DifficultyManager.I.ApplyDifficulty();
        DifficultyManager.I.ApplySavedDifficultyModifiers(saveData.selectedDiffModifiers);
    }

    void SetEliteMods(List<EliteModifier> eliteMods)
    {
        // load elite mods into handler
        EliteScaler.I.SetEliteMods(eliteMods);
    }

    void SetTutorial(LevelData level)
    {
        TutorialDirector.I.setupActions = level.setupActions;
        TutorialDirector.I.segments = level.tutorialSegments;
        TutorialDirector.I.InitializeTutorialLevel();
    }

    public void ApplyDifficultyModifiers(List<DifficultyModifier> mods)
    {
        DifficultyManager.I.ApplyDifficultyModifier(mods);
    }

    // challenge mode stuff
    public void LoadChallenge(ChallengeData challenge)
    {
        // get the save data
        var levelData = challenge.map;
        var difficultySettings = ChallengeManager.I.challengeDifficulty;
        var dayDiffMods = challenge.diabloMods;

        // Set first so restarts and disarray terrain use the challenge map.
        currentLevel = levelData;

        // set up waypoint path for the day
        challenge.saveData.SetFlierPaths(dayDiffMods);

        // set our map and load it
        LoadMap(levelData.map);

        // set our level selection data
        SetStage(levelData.stageData, 0, 0);

        // instantiate the terrain for the map
        LoadTerrain(levelData.terrainObjs);

        // set our default values for saved data
        SetDefaultValues();

        // set the level difficulty
        SetDifficulty(difficultySettings);

        // Begins after difficulty is set, before the score reset.
        ChallengeManager.I.BeginChallenge(challenge);

        // effectively resets the score if this is a new game
        ScoreManager.I.HandleNewGame();

        // load our challenge save file into progress saver
        progressSaver.SetSaveFile(challenge.saveData);

        currentDifficulty = difficultySettings;
    }

    // main menu continue, or loading from checkpoint
    public void LoadSavedChallenge(ChallengeData challenge)
    {
        UnityEngine.Debug.Log("loading saved checkpoint");

        // get save data
        var levelData = challenge.map;
        var saveData = challenge.saveData;
        var dayDiffMods = challenge.diabloMods;

        currentLevel = levelData;

        // set up waypoint path for the day, loaded fomr the last time this level was played
        saveData.SetFlierPaths(dayDiffMods);

        // load the map from the saved data
        LoadMap(saveData.mapState);

        // set our selected difficulty settings
        SetSavedDifficulty(saveData);

        // set our resource counts
        SetResources(saveData.soulCount, saveData.lifeCount, saveData.blessingCount);

        // set our level selection data, or start endless if this is an endless mode save
        if(saveData.isInEndlessMode)
        {
            LoadEndlessMode(saveData);
        }
        else
        {
            SetStage(levelData.stageData, saveData.currentStage, saveData.currentWave);
        }

        // instantiate our terrain
        LoadTerrain(levelData.terrainObjs);

        // set our fire lightning and wind towers
        SetTileTiers(saveData);

        // set any modifiers given to elite enemies in the map
        SetEliteMods(saveData.eliteMods);

        // load the challenge score/achievement tracking
        ChallengeManager.I.LoadSavedChallenge(challenge);

        // load the score data
        ScoreManager.I.LoadScoreData(saveData);

        // load our challenge save file into progress saver
        progressSaver.SetSaveFile(saveData);

        // Kept so a later restart reuses the saved difficulty.
        currentDifficulty = saveData.selectedDifficulty;
    }
    
    public void QuitToMainMenu()
    {
        LevelSelector.I.QuitToMainMenu();
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
