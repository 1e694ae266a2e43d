/*
 * Records finished challenges and their scores in the player's progress data and reports the
 * results to EndGameManager. HandleChallengeCompletion reads the active challenge from
 * ChallengeManager, adds its seed to the completions, updates the high score, and then writes the
 * progress record through the inherited SaveData. Endless runs go through SaveEndlessScore
 * instead, which compares stage and wave with the stored best. ChallengeIsCompleted and
 * CompletedChallengeCount both read the same seed collection.
 */
using UnityEngine;

public class ChallengeCompletionHandler : PlayerProgSaver
{
    /// <summary>
    /// Counts the entries in the seed collection that HandleChallengeCompletion adds to.
    /// </summary>
    public int CompletedChallengeCount => myPlayerProgData.shrineCompletions.Count;

    public void HandleChallengeCompletion()
    {
        ChallengeData challenge = ChallengeManager.I.shrine.myChallenge;
        myPlayerProgData.shrineCompletions.Add(challenge.seed);
        // The score has to be compared before SaveData runs. SaveData writes the player progress
        // record and does not write the challenge's own saveData.
        SaveScore(challenge);
        
        SaveData();
    }

    private void SaveScore(ChallengeData challenge)
    {
        int playerScore = ScoreManager.I.score;
        // The comparison is strict, so a tie does not count as a new record. For example, a score
        // of 500 against a stored 500 leaves highScore as it is and passes false.
        bool setNewScore = playerScore > challenge.saveData.highScore;

        if (setNewScore)
        {
            challenge.saveData.highScore = playerScore;
        }

        // EndGameManager receives the score whether or not it beat the stored one.
        EndGameManager.I.SetScore(playerScore, setNewScore);
    }

    public void SaveEndlessScore(ChallengeData challenge)
    {
        EndlessScore currentScore = new EndlessScore();
        // stageNumber minus one is recorded. For example, a run whose stageNumber reads 6 stores
        // stage 5.
        currentScore.stage = EndlessModeManager.I.stageNumber - 1;
        currentScore.wave = WaveManager.I.selectedLevel.waveNumber;
        bool setNewScore = false;

        if(currentScore.IsGreaterThan(challenge.saveData.endlessScore))
        {
            challenge.saveData.endlessScore = currentScore;
            // The challenge's save file is written only when the score improves. Otherwise nothing
            // is persisted.
            challenge.saveData.SaveToFile();
            setNewScore = true;
        }

        EndGameManager.I.SetEndlessScore(setNewScore);
    }

    private void LogAllCompletedSeeds()
    {
        foreach (int seed in myPlayerProgData.shrineCompletions)
        {
            Debug.Log(seed);
        }
    }

    public bool ChallengeIsCompleted(ChallengeData challenge)
    {
        // Completion is matched by seed alone, so two ChallengeData objects with the same seed
        // count as the same challenge.
        return myPlayerProgData.shrineCompletions.Contains(challenge.seed);
    }
}
