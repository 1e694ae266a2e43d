// when making any changes to the loader below, make sure to also update the corresponding function in levelloader so we can do in-game restarts

using Michsky.LSS;

/// <summary>
/// Same flow as the basic loader, using challenge data instead of the selected level.
/// </summary>
public static class ChallengeGameSceneLoader
{
    public static void StartLoading(ChallengeData challenge)
    {
        LevelSelector.I.lsm.LoadScene("Game Scene");

        // set up a unity listener to wait for the loading screen to finish loading before adding events to it
        ((LoadingScreen)UnityEngine.Object.FindObjectsOfType(typeof(LoadingScreen))[0]).onFinishEvents.AddListener(delegate {
            FinishLoadingGameScene(challenge, false);
        });
    }

    public static void LoadFromCheckpoint(ChallengeData challenge)
    {
        LevelSelector.I.lsm.LoadScene("Game Scene");

        // set up a unity listener to wait for the loading screen to finish loading before adding events to it
        ((LoadingScreen)UnityEngine.Object.FindObjectsOfType(typeof(LoadingScreen))[0]).onFinishEvents.AddListener(delegate {
            FinishLoadingGameScene(challenge, true);
        });
    }

    static void FinishLoadingGameScene(ChallengeData challenge , bool loadSaved)
    {
        // get references to save and load script
        var levelLoader = UnityEngine.GameObject.FindGameObjectWithTag("Save and Load").GetComponent<LevelLoader>();

        // Saved challenges load their own state and return before any new-game setup runs.
        if(loadSaved)
        {
            levelLoader.LoadSavedChallenge(challenge);
            return;
        }

        levelLoader.LoadChallenge(challenge);
    }
}
