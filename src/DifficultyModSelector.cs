/*
 * UI entry for one difficulty modifier. It shows the modifier's sprite and localized texts, locks
 * or unlocks itself by comparing the player's saved level with the modifier's unlock level, and
 * passes clicks to the difficulty panel, which keeps the selection. It reinitializes on each
 * localization change and unsubscribes when destroyed. Unlock and Lock also switch the description
 * between the modifier text and the COMPLETEPREV text.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DifficultyModSelector : MonoBehaviour
{
  public DifficultyPanel diffPanel;
  public DifficultyModifier myDifficultyMod;
  public PlayerProgData refPlayerData;
  public bool unlocked;
  public Image image;
  public TextMeshProUGUI labelTmp;
  public TextMeshProUGUI modDescTmp;
  public TextMeshProUGUI unlockTmp;
  public ToggleableGameobjectSet activeObjToggler;
  public ToggleableGameobjectSet chaosOrbToggler;
  public ToggleableGameobjectSet lockToggler;
  public ToggleableGameobjectSet allPrevToggler;

  private void Start()
  {
    InitializeModifier();
    // This subscribes to a static event; the handler is removed in OnDestroy so a destroyed
    // selector is not called.
    LocalizationManager.OnLocalizeEvent += InitializeModifier;
  }

  public void InitializeModifier()
  {
    image.sprite = myDifficultyMod.modSprite;
    SetTexts();
    HandleLockState();
  }

  public void ToggleModifier()
  {
    // Clicks on a locked selector are ignored.
    if (!unlocked)
      return;
    diffPanel.SetModifier(myDifficultyMod, this);
  }
  
  public void SetActive()
  {
    activeObjToggler.SetComplete();
  }

  public void SetInactive()
  {
    activeObjToggler.SetIncomplete();
  }

  public void HandleLockState()
  {
    var data = PlayerProgLoader.LoadData(refPlayerData);
    // Unlocked when the saved level is at or above the unlock level; for example, level 5 unlocks
    // a modifier set at 5, while level 4 does not.
    unlocked = data.currentLevel >= myDifficultyMod.levelUnlockedAt;
    // The unlock-level text is filled in whether or not the modifier is unlocked.
    unlockTmp.SetText(string.Format(LocalizationManager.GetTranslation("DIFFICULTYMODS.UNLOCKLEVEL"),myDifficultyMod.levelUnlockedAt));
    lockToggler.SetTo(unlocked);
  }

  public void Unlock()
  {
    unlocked = true;
    var data = PlayerProgLoader.LoadData(refPlayerData);
    // Even when asked to unlock, a level below the requirement keeps the modifier locked and shows
    // the unlock level.
    if (data.currentLevel < myDifficultyMod.levelUnlockedAt)
    {
      unlocked = false;
      unlockTmp.SetText(string.Format(LocalizationManager.GetTranslation("DIFFICULTYMODS.UNLOCKLEVEL"),myDifficultyMod.levelUnlockedAt) );
      lockToggler.SetTo(unlocked);
      return;
    }
    unlocked = true;
    lockToggler.SetTo(true);
    modDescTmp.SetText(LocalizationManager.GetTranslation(myDifficultyMod.modDescLoc));
    allPrevToggler.SetTo(true);
  }

  public void Lock()
  {
    unlocked = false;
    var data = PlayerProgLoader.LoadData(refPlayerData);
    // A player who meets the level gets the lock toggler set to true while unlocked stays false,
    // so the two differ after Lock.
    if (data.currentLevel < myDifficultyMod.levelUnlockedAt)
    {
      unlockTmp.SetText(string.Format(LocalizationManager.GetTranslation("DIFFICULTYMODS.UNLOCKLEVEL"),myDifficultyMod.levelUnlockedAt) );
      lockToggler.SetTo(unlocked);
    }
    else
    {
      lockToggler.SetTo(true);
    }
    // Lock always replaces the description with the COMPLETEPREV text, at any level.
    modDescTmp.SetText(LocalizationManager.GetTranslation("DIFFICULTYMODS.COMPLETEPREV"));
    allPrevToggler.SetTo(false);
  }
  
  public void SetTexts()
  {
    labelTmp.SetText(LocalizationManager.GetTranslation(myDifficultyMod.modLabelLoc));
    modDescTmp.SetText(LocalizationManager.GetTranslation(myDifficultyMod.modDescLoc));
  }

  private void OnDestroy()
  {
    LocalizationManager.OnLocalizeEvent -= InitializeModifier;
  }
}
