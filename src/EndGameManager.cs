/*
 * Turns the end of a run into UI, audio and progression updates, and keeps one shared instance in
 * the static I. SetEndGameState handles three outcomes. For each, it tells the UI manager which
 * object group to show, plays a sound and passes the experience bar to a progression handler. A
 * defeat in endless mode saves a score and resets save data at once. An ordinary defeat only shows
 * the defeat panel and waits for FinalizeDefeat, which the UI calls once the player stops
 * retrying. The other methods are thin forwards used by panel buttons.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class EndGameManager : MonoBehaviour
{
   /// <summary>
   /// Hidden from the Inspector, so it must be assigned from code. LoadNextLevel dereferences it
   /// without a check, which is why HandleTutorialContinue tests it for null first.
   /// </summary>
   [HideInInspector] public SetNextLevel setNextLevelAction;

   [SerializeField] private EndGameUiManager uiManager;
   [SerializeField] private ExpBar         expBar;

   public static EndGameManager I;

   private void Awake()
   {
      // A second instance destroys its own GameObject and returns, so the first instance stays in
      // I.
      if (I != null) { Destroy(gameObject); return; }

      I = this;
   }

   public void SetEndGameState(EndGameState state)
   {
      switch (state)
      {
         case EndGameState.Victory:
            uiManager.SetVictory();
            MasterAudio.PlaySoundAndForget("Victory");

            ProgressionManager.I.expHandler.HandleExpVictory(expBar);
            ProgressionManager.I.mapCompletionHandler.SetMapCompleted();
            break;

         case EndGameState.Defeat:
            // In endless mode the defeat is final, so experience and the score are handled here. A
            // plain defeat leaves both to FinalizeDefeat so a checkpoint retry can still happen.
            if (EndlessModeManager.I.isInEndlessMode)
            {
               uiManager.SetEndlessDefeat();
               MasterAudio.PlaySoundAndForget("Defeat");

               ProgressionManager.I.expHandler.HandleExpEndless(expBar);

               // A challenge run saves its score against the shrine's challenge and clears that
               // challenge's save data. Otherwise the map's endless score is saved and the
               // selected level's save data is cleared.
               if (ChallengeManager.I.isChallenge)
               {
                  ProgressionManager.I.challengeCompletionHandler.SaveEndlessScore(ChallengeManager.I.shrine.myChallenge);
                  ChallengeManager.I.shrine.myChallenge.saveData.Reset();
               }
               else
               {
                  ProgressionManager.I.mapCompletionHandler.SaveEndlessScore();
                  LevelSelector.I.selectedLevel.saveData.Reset();
               }
            }
            else
            {
               uiManager.SetDefeat();
               MasterAudio.PlaySoundAndForget("Defeat");
            }
            break;

         case EndGameState.Tutorial:
            uiManager.SetTutorial();
            MasterAudio.PlaySoundAndForget("Victory");

            ProgressionManager.I.expHandler.HandleExpTutorial(expBar);
            ProgressionManager.I.mapCompletionHandler.SetMapCompleted();
            break;
      }
   }

   public void SetScore(int score, bool isHighScore)
   {
      uiManager.SetScore(score, isHighScore);
   }

   public void SetEndlessScore(bool isHighScore)
   {
      uiManager.SetEndlessScore(isHighScore);
   }

   public void FinalizeDefeat()
   {
      // Defeat experience is based on the current stage number of the wave manager's selected
      // level. The selected level's save data is then reset.
      ProgressionManager.I.expHandler.HandleExpDefeat(WaveManager.I.selectedLevel.stageNumber, expBar);
      LevelSelector.I.selectedLevel.saveData.Reset();
   }

   public void QuitToMenu()
   {
      LevelSelector.I.QuitToMainMenu();
   }

   public void LoadCheckpoint()
   {
      CheckpointLoader.I.LoadCheckpoint();
      // Fades the defeat sound out over 2 seconds while the checkpoint loads.
      MasterAudio.FadeOutAllOfSound("Defeat", 2f);
   }

   public void LoadNextLevel()
   {
      setNextLevelAction.StartLoad();
   }
}
