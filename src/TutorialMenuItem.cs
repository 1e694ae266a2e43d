/*
 * A menu entry that starts the tutorial level directly. On Start it shows the map image and
 * localized name and reads the unlock state. Selecting an unlocked entry records the level and
 * starts loading at the fixed tutorial difficulty, with no save prompt and no difficulty panel.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TutorialMenuItem : MonoBehaviour{
    public LevelData level;

    [Space]
    public TextMeshProUGUI nameTmp;
    public Image mapImageObj;

    //load map data
    bool isUnlocked;

    public DifficultySettings tutorialDifficulty;

    void Start(){
        InitItem();
        // Keeps the name in step with language changes; OnDestroy removes the handler.
        LocalizationManager.OnLocalizeEvent += SetName;
    }

    void InitItem(){
        mapImageObj.sprite = level.mapSprite;

        SetName();

        isUnlocked = MapProgLoader.LoadData(level.myMapProgData).isUnlocked;

        if (!isUnlocked){
            // A locked entry loses its hover effect, and SelectLevel ignores it.
            GetComponent<ActivateOnHover>().enabled = false;
        }

    }

    public void SelectLevel(){
        if (!isUnlocked)
            return;

        LevelSelector.I.SetLevel(level);
        LevelSelector.I.StartLoading(tutorialDifficulty);
    }

    public void SetName(){
        nameTmp.SetText(LocalizationManager.GetTranslation("MAPNAMES." + level.mapName), true);
    }

    #region cleanup
    void OnDestroy(){
        LocalizationManager.OnLocalizeEvent -= SetName;
    }
    #endregion
}
