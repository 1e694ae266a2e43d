using UnityEngine;

public abstract class ShrineScriptable : ScriptableObject
{
    public string shrineLabel;
    [TextArea] public string shrineDesc;

    public Sprite shrineSprite;

    public GameObject shrineModel;

    public abstract void HandleInitialization(ChallengeShrine parentMono);

    /// <summary>
    /// Within this function we should handle anything that requires information saving due to id tagging
    /// </summary>
    public abstract void LoadSavedState();

    /// <summary>
    /// Within this function we should handle finishing off any setup that is needed to reverse the earlier mention state changes
    /// </summary>
    public abstract void HandleGameRestart();

    public abstract ShrineStatus GetShrineStatus();

    protected ShrineStatus LoadShrineStatus()
    {
        // Every shrine reads the single saved status of the current challenge; subclasses cast it
        // to their own status type.
        return ChallengeManager.I.shrine.myChallenge.saveData.shrineStatus;
    }
}
