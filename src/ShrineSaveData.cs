/*
 * Save slot asset that adds shrine status, a challenge seed and scores to the base save data,
 * storing the status under its own key beside the base keys.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Save Data/Shrine")]
public class ShrineSaveData : SaveData
{
    [Header("Shrines")]
    public ShrineStatus shrineStatus;
    public int challengeSeed;

    public int highScore;
    public EndlessScore endlessScore;

    public override void SaveToFile()
    {
        // With no challenge running, the slot is written as free: null status and seed 0, which
        // SetupCollections reads as an unused slot.
        if (ChallengeManager.I != null)
        {
            shrineStatus = ChallengeManager.I.shrine.myShrine.GetShrineStatus();
            challengeSeed = ChallengeManager.I.shrine.myChallenge.seed;
        }
        else
        {
            shrineStatus = null;
            challengeSeed = default;
        }
        ES3.Save<ShrineStatus>(mySaveKey + "ShrineStatus", shrineStatus);
        base.SaveToFile();
    }

    public override void LoadFromFile()
    {
        base.LoadFromFile();
        if (ES3.KeyExists(mySaveKey + "ShrineStatus"))
        {
            shrineStatus = ES3.Load<ShrineStatus>(mySaveKey + "ShrineStatus");
        }
    }

    public override void Reset()
    {
        shrineStatus = null;
        challengeSeed = 0;
        baseMapState = null;
        baseMapDisarray = null;
        base.Reset();
    }

    /// <summary>
    /// Reset keeps the scores, while FullReset clears them too; FullReset is what runs when a free
    /// slot is handed to a new challenge.
    /// </summary>
    public void FullReset()
    {
        highScore = 0;
        endlessScore = null;
        Reset();
    }

    protected override void DeleteKey()
    {
        base.DeleteKey();
        ES3.DeleteKey(mySaveKey + "ShrineStatus");
    }
}
