/*
 * Shows the chosen event modifiers in place of the wave preview panel, under a breach title. It
 * swaps back when the event wave ends or a quick restart happens, through handlers added in Start
 * and removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class EventModPreviewer : MonoBehaviour
{
   public Image         pModImage;
   public Image         eModImage;
   public TextMeshProUGUI titleTmp;
   public TextMeshProUGUI pModTmp;
   public TextMeshProUGUI eModTmp;

   public MoveablePanel myPanel;
   public MoveablePanel wavePreviewPanel;

   private void Start()
   {
      EventWaveManager.I.onEventWaveEnd += DisablePreview;
      CheckpointLoader.I.onQuickRestart += DisablePreview;
   }

   public void SetPreview(List<PlayerEventMod> pMods, List<EnemyEventMod> eMods)
   {
      // Each side shows up to two descriptions separated by a line break, and each list needs at
      // least one entry.
      string modMultTmpVal = pMods[0].ModDesc;
      if (pMods.Count > 1) modMultTmpVal += "\n" + pMods[1].ModDesc;
      pModTmp.text = modMultTmpVal;

      modMultTmpVal = eMods[0].ModDesc;
      if (eMods.Count > 1) modMultTmpVal += "\n" + eMods[1].ModDesc;
      eModTmp.text = modMultTmpVal;

      pModImage.sprite = pMods[0].myModSprite;
      eModImage.sprite = eMods[0].myModSprite;

      SetTitle();

      EnablePreview();
   }

   private void SetTitle()
   {
      if (EndlessModeManager.I.isInEndlessMode)
      {
         // In endless mode the title is the breach-number text formatted with the endless
         // manager's stage number.
         titleTmp.SetText(string.Format(I2.Loc.LocalizationManager.GetTranslation("UI.CHAOSBREACH.BREACHNUMBER"), EndlessModeManager.I.stageNumber));
         return;
      }

      // The zero-based stage index plus one is shown. When it equals the stage count, this is the
      // last stage and gets the final title. For example, index 4 of 5 stages gives the final
      // title, and index 2 gives "3".
      int stageNum = WaveManager.I.selectedLevel.stageNumber + 1;
      if (stageNum == WaveManager.I.selectedLevel.stages.Count) titleTmp.SetText(I2.Loc.LocalizationManager.GetTranslation("UI.CHAOSBREACH.FINAL"));
      else titleTmp.SetText(string.Format(I2.Loc.LocalizationManager.GetTranslation("UI.CHAOSBREACH.BREACHNUMBER"), stageNum));
   }

   private void EnablePreview()
   {
      myPanel.AnimateIn();
      wavePreviewPanel.AnimateOut();
   }

   private void DisablePreview()
   {
      myPanel.AnimateOut();
      wavePreviewPanel.AnimateIn();
   }

   private void OnDestroy()
   {
      EventWaveManager.I.onEventWaveEnd -= DisablePreview;
      CheckpointLoader.I.onQuickRestart -= DisablePreview;
   }
}
