/*
 * A level entry in the main menu. On Start it shows the level's map image and localized name,
 * shows the resume button when a save is in progress, and reads the unlock state and anarchy level
 * from the level's map progress data. Selecting an unlocked level opens the load-game prompt when
 * a save exists. Otherwise it finalizes the choice: it records chapter and level on LevelSelector,
 * moves the menu to the difficulty panel, and fills in the chaos orbs.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem.UI;
using UnityEngine.UI;

public class LevelMenuItem : MonoBehaviour, IGameMenuItem{
    public LevelData level;

    [Space]
    public TextMeshProUGUI nameTmp;
    public Image mapImageObj;

    [Space]
    public GameObject loadProgressBtn;

    [Space]
    public DifficultyPanel diffPanel;

    public LoadGamePrompt loadGamePrompt;

    [Space]
    public AnarchyUiIndicator anarchyIndicator;

    [Space]
    public int myChapterNumber;


    //load map data
    bool isUnlocked;

    void Start(){
        InitItem();
        // Subscribing after InitItem's first SetName keeps the name current on later language
        // changes. OnDestroy removes the handler so the static event stops calling into this item.
        LocalizationManager.OnLocalizeEvent += SetName;
    }

    void InitItem(){
        mapImageObj.sprite = level.mapSprite;

        SetName();

        loadProgressBtn.SetActive(level.saveData.isInProgress);

        MapProgData progData = MapProgLoader.LoadData(level.myMapProgData);
        isUnlocked = progData.isUnlocked;

        if (!isUnlocked){
            // A locked item loses its hover effect, and SelectLevel also ignores it.
            GetComponent<ActivateOnHover>().enabled = false;
        }

        anarchyIndicator.SetAnarchyLevel(progData);
    }

    public void SelectLevel(){
        if (!isUnlocked)
            return;

        if (level.saveData.isInProgress){
            // The prompt later calls back into FinalizeSelection or SelectLoadedGame on this item.
            loadGamePrompt.SetPrompt(this);
        }
        else{
            FinalizeSelection();
        }
    }

    public void FinalizeSelection(){
        // SetChapter also clears LevelSelector's challenge flag.
        LevelSelector.I.SetChapter(myChapterNumber);
        LevelSelector.I.SetLevel(level);

        // The levels panel may be absent, so it is checked; the difficulty panel and camera
        // controller are used directly.
        if(MainMenuManager.I.levelsPanel != null) MainMenuManager.I.levelsPanel.AnimateOut();
        MainMenuManager.I.difficultyPanel.AnimateIn();
        MainMenuManager.I.camController.GoToDifficulty();

        diffPanel.SetChaosOrbs(level.myMapProgData);
    }

    public void SetName(){
        // The key is "MAPNAMES." followed by the map name; for example, mapName "Forest" looks up
        // "MAPNAMES.Forest".
        nameTmp.SetText(LocalizationManager.GetTranslation("MAPNAMES." + level.mapName), true);
    }

    /// <summary>
    /// Resuming skips the difficulty panel and loads from the checkpoint with the difficulty stored
    /// in the level's save data.
    /// </summary>
    public void SelectLoadedGame(){
        //Change level selection properties
        LevelSelector.I.SetChapter(myChapterNumber);
        LevelSelector.I.SetLevel(level);
        LevelSelector.I.LoadFromCheckpoint(level.saveData.selectedDifficulty);
    }

    #region cleanup
    void OnDestroy(){
        LocalizationManager.OnLocalizeEvent -= SetName;
    }
    #endregion
}
