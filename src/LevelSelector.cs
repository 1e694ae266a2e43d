/*
 * A persistent singleton that carries the player's menu choices across scene loads: the selected
 * level, the chapter or challenge flag, and the difficulty modifiers. It hands actual loading to
 * BasicGameSceneLoader or ChallengeGameSceneLoader. Awake keeps the first instance and destroys
 * later copies, so reloading the menu scene does not duplicate it. QuitToMainMenu resets the
 * per-run state, restores the time scale, and loads the main menu scene through the loading screen
 * manager.
 */
using Michsky.LSS;
using MoreMountains.Feedbacks;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelector : MonoBehaviour{
    public static LevelSelector I;
    [HideInInspector]
    public LevelData selectedLevel;

    public LoadingScreenManager lsm;
    public MoveablePanel loadingPanel;
    public Image loadingBarImage;
    public TextMeshProUGUI progressTmp;

    public bool challengeIsSelected;
    public int selectedChapter;

    /// <summary>
    /// A later duplicate destroys itself and returns before touching the static field or the
    /// modifier list, so only the surviving instance clears its modifiers.
    /// </summary>
    void Awake(){
        if (I != null){
            Destroy(gameObject);
            return;
        }
        I = this;
        DontDestroyOnLoad(gameObject);

        difficultyModifiers.Clear();
    }

    public void SetLevel(LevelData level){
        selectedLevel = level;
    }

    public void StartLoading(DifficultySettings difficulty){

        BasicGameSceneLoader.StartLoading(difficulty);
    }

    public void LoadFromCheckpoint(DifficultySettings difficulty){
        BasicGameSceneLoader.LoadFromCheckpoint(difficulty);
    }

    #region new extra modifier stuff
    [HideInInspector]
    public List<DifficultyModifier> difficultyModifiers = new List<DifficultyModifier>();

    /// <summary>
    /// Copies the entries into the existing list instead of keeping the caller's list, so later
    /// edits to modList don't change the selection. Null or empty input leaves the list cleared.
    /// </summary>
    public void SetDifficultyModifiers(List<DifficultyModifier> modList){
        difficultyModifiers.Clear();
        if (modList == null || modList.Count == 0) return;

        for (int i = 0; i<modList.Count; i++){
            difficultyModifiers.Add(modList[i]);
        }
    }
    #endregion

    #region quit to main menu
    public event Action onQuit;
    public void QuitToMainMenu(){
        selectedLevel = null;
        // Subscribers are notified while the old time scale and modifiers are still in place,
        // before they are reset below.
        onQuit?.Invoke();

        // Resets time to normal speed so the menu does not keep a paused or slowed time scale from
        // gameplay.
        Time.timeScale = 1;
        difficultyModifiers.Clear();

        ProgressionManager.I.expHandler.isTutorial = false;
        lsm.LoadScene("Main Menu");
    }
    #endregion

    public void LoadIntoChallenge(ChallengeData challenge){
        ChallengeGameSceneLoader.StartLoading(challenge);
    }

    public void LoadSavedChallenge(ChallengeData challenge){
        ChallengeGameSceneLoader.LoadFromCheckpoint(challenge);
    }

    /// <summary>
    /// Choosing a chapter clears the challenge flag; SetChallenge sets it again and leaves
    /// selectedChapter unchanged.
    /// </summary>
    public void SetChapter(int ch){
        this.selectedChapter = ch;
        challengeIsSelected = false;
    }

    public void SetChallenge(){
        challengeIsSelected = true;
    }
}
