/*
 * Drives the end-of-game panel. Each outcome method first hides all six object groups, then
 * animates the end panel in over the game panel, blurs the screen, enables only its own group and
 * fills the stat tracker. Buttons on the panel call back into EndGameManager.I to quit, finalize a
 * defeat, retry a checkpoint or load the next level. The map-view, endless-prompt and continue
 * methods swap panels and turn the blur on or off. After a victory, endless mode is initialized
 * two frames later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class EndGameUiManager : MonoBehaviour
{
   public MoveablePanel myPanel;
   public MoveablePanel mainGamePanel;
   public MoveablePanel viewMapPanel;
   public MoveablePanel endlessModePanel;

   [SerializeField] private List<GameObject> victoryObjs;
   [SerializeField] private List<GameObject> endlessObjs;
   [SerializeField] private List<GameObject> endlessDefeatObjs;
   [SerializeField] private List<GameObject> tutorialObjs;
   [SerializeField] private List<GameObject> defeatObjs;
   [SerializeField] private List<GameObject> defeatNoRetryObjs;

   public TextMeshProUGUI scoreTmp;
   public GameObject      newHighScoreObject;
   public GameObject      endlessHighScoreObj;
   public GameObject      endlessNoHighScoreObj;

   [SerializeField] private VolumeBlur       volumeBlur;
   [SerializeField] private GameStatTracker  statTracker;

   public void SetVictory()
   {
      InitializePanel();

      SetObjs(victoryObjs, true);

      statTracker.FillStats();
      StartCoroutine(DelayedStartEndless());
   }

   public void SetEndlessDefeat()
   {
      InitializePanel();

      SetObjs(endlessDefeatObjs, true);

      statTracker.FillStats();
   }

   public void SetDefeat()
   {
      InitializePanel();

      SetObjs(defeatObjs, true);

      statTracker.FillStats();
   }

   public void SetTutorial()
   {
      InitializePanel();

      SetObjs(tutorialObjs, true);

      statTracker.FillStats();
   }

   /// <summary>
   /// Hiding every group first means an outcome shown after another never leaves the earlier group
   /// visible.
   /// </summary>
   private void InitializePanel()
   {
      SetObjs(victoryObjs, false);
      SetObjs(endlessObjs, false);
      SetObjs(endlessDefeatObjs, false);
      SetObjs(tutorialObjs, false);
      SetObjs(defeatObjs, false);
      SetObjs(defeatNoRetryObjs, false);

      myPanel.AnimateIn();
      mainGamePanel.AnimateOut();
      volumeBlur.BlurScreen();
   }

   private void SetObjs(List<GameObject> objs, bool val)
   {
      // Toggles every entry in the list; an empty list does nothing.
      for (int i = 0; i < objs.Count; i++) objs[i].SetActive(val);
   }

   public void ContinueToMenu()
   {
      EndGameManager.I.QuitToMenu();
   }

   public void EndWithNoRetry()
   {
      // Replaces the defeat group with the no-retry group. Defeat experience and the save reset
      // happen only at this point, once the player gives up retrying.
      SetObjs(defeatObjs, false);
      SetObjs(defeatNoRetryObjs, true);

      EndGameManager.I.FinalizeDefeat();
   }

   public void ViewMap()
   {
      viewMapPanel.AnimateIn();
      myPanel.AnimateOut();
      // The map is viewed without blur, and ReturnFromViewMap turns the blur back on.
      volumeBlur.ResetBlur();
   }

   public void ReturnFromViewMap()
   {
      viewMapPanel.AnimateOut();
      myPanel.AnimateIn();
      volumeBlur.BlurScreen();
   }

   public void SetEndlessPrompt()
   {
      // Replaces the victory objects with the endless objects and animates the endless mode panel
      // in, while the end panel stays shown.
      SetObjs(victoryObjs, false);
      SetObjs(endlessObjs, true);
      endlessModePanel.AnimateIn();
   }

   public void ContinueToEndlessMode()
   {
      // Returns to gameplay by hiding the end panel and clearing the blur; no endless-mode state
      // is changed here.
      myPanel.AnimateOut();
      mainGamePanel.AnimateIn();
      volumeBlur.ResetBlur();
   }

   public void HandleTutorialContinue()
   {
      // A tutorial with a next level assigned loads that level; without one, the player goes back
      // to the menu.
      if (EndGameManager.I.setNextLevelAction != null)
      { EndGameManager.I.LoadNextLevel(); return; }

      ContinueToMenu();
   }

   public void SetScore(int score, bool isHighScore)
   {
      // "N0" adds group separators and drops decimals, so 12345 shows as "12,345" in an English
      // culture.
      scoreTmp.SetText(score.ToString("N0"));
      newHighScoreObject.SetActive(isHighScore);
   }

   public void SetEndlessScore(bool isHighScore)
   {
      // The two endless result objects are always set to opposite states, so exactly one of them
      // is shown.
      endlessHighScoreObj.SetActive(isHighScore);
      endlessNoHighScoreObj.SetActive(!isHighScore);
   }

   public void RetryCheckpoint()
   {
      // EndGameManager loads the checkpoint and fades the defeat sound; the game view is then
      // restored.
      EndGameManager.I.LoadCheckpoint();
      myPanel.AnimateOut();
      mainGamePanel.AnimateIn();
      volumeBlur.ResetBlur();
   }

   private IEnumerator DelayedStartEndless()
   {
      // Two null yields wait two frames before endless mode is initialized.
      yield return null;

      yield return null;

      EndlessModeManager.I.InitializeEndlessMode();
   }
}
