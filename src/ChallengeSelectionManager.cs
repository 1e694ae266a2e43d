/*
 * Drives the challenge selection menu. On Start it locks the shrine buttons if the player's level
 * is below unlockLevel. Otherwise it initializes every challenge selector between the save
 * manager's setup and finish calls, shows the first selector's challenge as today's, and shows the
 * completion count at the end of the frame. Picking a selector stores its challenge, fills in the
 * map, spirit, modifier and shrine details, highlights only that selector and shows either the
 * resume or the fresh-start controls. Localization changes rerun SetupUI, and the load methods
 * pass the stored challenge to LevelSelector.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeSelectionManager : MonoBehaviour
{
    [SerializeField]
    private Image mapImage;
    
    [SerializeField]
    private TextMeshProUGUI mapLabel;

    [SerializeField]
    private List<Image> spiritImages;

    [SerializeField] 
    private List<TextMeshProUGUI> spiritLabelTmps;
    
    [SerializeField]
    private List<Sprite> spiritSprites;

    [SerializeField]
    private List<BorderedIcon> diffIcons;
    
    [SerializeField]
    private TextMeshProUGUI shrineName;

    [SerializeField] 
    private TextMeshProUGUI shrineDesc;

    [SerializeField]
    private GameObject noSaveObj;
    
    [SerializeField]
    private GameObject withSaveObj;
    
    [SerializeField]
    private TextMeshProUGUI completionCountTmp;
    
    [SerializeField] 
    private List<ChallengeMenuItem> challengeSelectors;

    [SerializeField] 
    private Image todaysIcon;

    [SerializeField] 
    private Transform todaysShrineTransform;

    [SerializeField] 
    private GameObject crystalObj;

    [SerializeField] 
    private int unlockLevel;

    [SerializeField] 
    private ToggleableGameobjectSet shrineButtonToggleSet;
    
    [SerializeField] 
    private PlayerProgLoader playerProgLoader;

    private ChallengeData selectedChallenge;

    public static ChallengeSelectionManager I;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
    }

    void Start()
    {
        HandleStart();

        LocalizationManager.OnLocalizeEvent += SetupUI;
    }

    #region HandleStart

    private void HandleStart()
    {
        if (playerProgLoader.myPlayerProgData.currentLevel < unlockLevel)
        {
            LockChallenges();
            
            return;
        }
        
        // Selectors are initialized between SetupCollections and FinishSettingSaves on the save
        // manager.
        ChallengeSaveManager.I.SetupCollections();

        for (int i = 0; i < challengeSelectors.Count; i++)
        {
            challengeSelectors[i].InitializeChallenge();
        }
        
        ChallengeSaveManager.I.FinishSettingSaves();

        DisplayTodaysChallenge();
        
        SetCompletionCount();
    }

    #endregion
    
    #region UserInteractions

    public void SetChallenge(ChallengeMenuItem selector)
    {
        selectedChallenge = selector.myChallenge;
        
        SetupUI();

        // Clearing every selector before selecting this one leaves exactly one highlighted.
        for (int i = 0; i < challengeSelectors.Count; i++)
        {
            challengeSelectors[i].SetSelected(false);
        }

        selector.SetSelected(true);

        // saveData.isInProgress decides which of the two button groups is shown; the other one is
        // hidden.
        bool hasSavedChallenge = selectedChallenge.saveData.isInProgress;
        
        withSaveObj.SetActive(hasSavedChallenge);
        noSaveObj.SetActive(!hasSavedChallenge);
    }

    #endregion

    #region UISetting

    public void SetupUI()
    {
        // Localization events can arrive before any challenge is selected, and nothing is drawn
        // then.
        if (selectedChallenge == null)
            return;
        
        SetMap();
        
        SetSpirits();
        
        SetDifficultyMods();
        
        SetShrine();
    }
    
    private void SetMap()
    {
        mapImage.sprite = selectedChallenge.map.mapSprite;

        mapLabel.SetText(selectedChallenge.map.mapName);
    }

    private void SetSpirits()
    {
        int i = 0;

        // Spirit ids fill the slots in order. Each id indexes spiritSprites and picks the name
        // key, so the challenge must list no more spirits than there are image slots.
        foreach (var id in selectedChallenge.spirits)
        {
            spiritImages[i].sprite = spiritSprites[id];
            
            spiritLabelTmps[i].SetText(LocalizationManager.GetTranslation( GetSpiritName(id) ));
            
            i++;
        }
    }

    private void SetDifficultyMods()
    {
        int i = 0;
        
        // The counter carries over into the second loop: with 2 modifiers and 5 icons, icons 0 and
        // 1 are filled and icons 2 to 4 are hidden.
        for (; i < selectedChallenge.diabloMods.Count; i++)
        {
            diffIcons[i].gameObject.SetActive(true);
            
            diffIcons[i].SetSprite(selectedChallenge.diabloMods[i].modSprite);
            
            // The description goes to the main text and the label to tmpList[0].
            diffIcons[i].SetText( LocalizationManager.GetTranslation(selectedChallenge.diabloMods[i].modDescLoc) );
            diffIcons[i].SetText( 0, LocalizationManager.GetTranslation(selectedChallenge.diabloMods[i].modLabelLoc) );
        }

        for (; i < diffIcons.Count; i++)
        {
            diffIcons[i].gameObject.SetActive(false);
        }
    }

    private void SetShrine()
    {
        shrineName.SetText( LocalizationManager.GetTranslation( selectedChallenge.shrineType.shrineLabel ).ToUpper() );
        
        shrineDesc.SetText( LocalizationManager.GetTranslation( selectedChallenge.shrineType.shrineDesc ) );
    }

    #region UISelection
    
    private void DisplayTodaysChallenge()
    {
        // The first selector is treated as today's challenge, and its shrine model is spawned
        // under todaysShrineTransform each time this runs.
        var curChallenge = challengeSelectors[0].myChallenge;

        todaysIcon.sprite = curChallenge.shrineType.shrineSprite;

        Instantiate(curChallenge.shrineType.shrineModel, todaysShrineTransform);
        
        crystalObj.SetActive(false);
    }

    #endregion

    #endregion

    #region LoadLevel

    public void LoadChallenge()
    {
        LevelSelector.I.LoadIntoChallenge(selectedChallenge);
    }

    public void LoadSavedChallenge()
    {
        LevelSelector.I.LoadSavedChallenge(selectedChallenge);
    }

    #endregion

    #region UtilityFunctions

    private void SetCompletionCount()
    {
        StartCoroutine(DelayedCompletionCount());
    }

    private IEnumerator DelayedCompletionCount()
    {
        // Reading the count at the end of the frame lets the rest of this frame's updates run
        // first.
        yield return new WaitForEndOfFrame();
        
        completionCountTmp.SetText( ProgressionManager.I.challengeCompletionHandler.CompletedChallengeCount.ToString() );
    }

    private void LockChallenges()
    {
        shrineButtonToggleSet.SetIncomplete();
    }

    private string GetSpiritName(int index)
    {
        // Maps spirit ids 0 to 8 to localization keys; any other id returns null.
        switch (index)
        {
            case 0: return "FOREST.NAME";
            case 1: return "EXPLOSIVE.NAME";
            case 2: return "SNIPER.NAME";
            case 3: return "GATLING.NAME";
            case 4: return "CURSE.NAME";
            case 5: return "DIVINE.NAME";
            case 6: return "MUSHROOM.NAME";
            case 7: return "CYCLONE.NAME";
            case 8: return "LASER.NAME";
            default: break;
        }

        return null;
    }

    #endregion

    #region EventHandling

    private void OnDestroy()
    {
        LocalizationManager.OnLocalizeEvent -= SetupUI;
    }

    #endregion
}
