using UnityEngine;
using UnityEngine.Events;
using Michsky.LSS;

/// <summary>
/// Starts the game scene for a normal level and finishes setup after the loading screen completes.
/// </summary>
public static class BasicGameSceneLoader
{
    public static void StartLoading(DifficultySettings difficulty)
    {
        LevelSelector.I.lsm.LoadScene("Game Scene");

        // set up a unity listener to wait for the loading screen to finish loading before adding events to it
        ((LoadingScreen)Object.FindObjectsOfType(typeof(LoadingScreen))[0]).onFinishEvents.AddListener(delegate {
            FinishLoadingGameScene(difficulty, false);
        });
    }

    public static void LoadFromCheckpoint(DifficultySettings difficulty)
    {
        LevelSelector.I.lsm.LoadScene("Game Scene");

        // set up a unity listener to wait for the loading screen to finish loading before adding events to it
        ((LoadingScreen)Object.FindObjectsOfType(typeof(LoadingScreen))[0]).onFinishEvents.AddListener(delegate {
            FinishLoadingGameScene(difficulty, true);
        });
    }

    static void FinishLoadingGameScene(DifficultySettings difficulty, bool loadSaved)
    {
        // get references to save and load script
        var levelLoader = GameObject.FindGameObjectWithTag("Save and Load").GetComponent<LevelLoader>();

        // load a saved game
        bool loadedSave = loadSaved && LevelSelector.I.selectedLevel.saveData.isInProgress;
        if(loadedSave)
        {
            levelLoader.LoadSavedLevel(LevelSelector.I.selectedLevel);
        }
        else // load a new game
        {
            levelLoader.LoadLevel(LevelSelector.I.selectedLevel, difficulty, LevelSelector.I.difficultyModifiers);
        }

        // set our references to completion structures
        ProgressionManager.I.mapCompletionHandler.SetSelectedMap(LevelSelector.I.selectedLevel.myMapProgData, LevelSelector.I.selectedLevel.myChapterProgData);

        // only apply event modifiers if we're going into a new game
        if(!loadedSave)
        {
            levelLoader.ApplyDifficultyModifiers(LevelSelector.I.difficultyModifiers);
        }
    }
}
