/*
 * Shows one choice of event modifiers, a player list and an enemy list, as a hoverable card.
 * SetEventMods fills the texts and icons, then locks clicks for one second through a coroutine run
 * on EventWaveManager.I. After that, SelectMod raises onModSelected with the stored lists and
 * plays a sound. The outline is shown on hover and hidden on exit and on disable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using DarkTonic.MasterAudio;

public class EventModItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
   public GameObject          outlineObj;

   public TextMeshProUGUI     pModTitle;
   public UnityEngine.UI.Image pModIcon;
   public TextMeshProUGUI     pModTmp;

   [Space]
   public TextMeshProUGUI     eModTitle;
   public UnityEngine.UI.Image eModIcon;
   public TextMeshProUGUI     eModTmp;

   private List<PlayerEventMod>     playerMods;
   private List<EnemyEventMod>      enemyMods;

   public delegate void EventModSelection(List<PlayerEventMod> pMods, List<EnemyEventMod> eMods);
   public event EventModSelection onModSelected;

   /// <summary>
   /// One WaitForSeconds is cached and reused each time the card is filled.
   /// </summary>
   WaitForSeconds waitTime = new WaitForSeconds(1f);
   bool isClickable;

   public void SetEventMods(List<PlayerEventMod> pMods, List<EnemyEventMod> eMods)
   {
      playerMods = pMods;
      enemyMods = eMods;

      // All player descriptions are joined with ". ", so "A" and "B" give "A. B", while the enemy
      // side uses at most two. Both lists need at least one entry.
      string modMultTmpVal = pMods[0].ModDesc;
      for (int i = 1; i < pMods.Count; i++) modMultTmpVal += ". " + pMods[i].ModDesc;
      pModTmp.text = modMultTmpVal;

      modMultTmpVal = eMods[0].ModDesc;
      if (eMods.Count > 1) modMultTmpVal += ". " + eMods[1].ModDesc;
      eModTmp.text = modMultTmpVal;

      // The titles and icons come only from the first entry of each list.
      pModTitle.text = I2.Loc.LocalizationManager.GetTranslation(pMods[0].myModTitle).ToUpper();
      eModTitle.text = I2.Loc.LocalizationManager.GetTranslation(eMods[0].myModTitle).ToUpper();

      pModIcon.sprite = pMods[0].myModSprite;
      eModIcon.sprite = eMods[0].myModSprite;

      isClickable = false;
      // The coroutine runs on the EventWaveManager instance, so the unlock does not depend on this
      // card's own GameObject being active.
      EventWaveManager.I.StartCoroutine(EnableClickable());
   }

   public void SelectMod()
   {
      // Clicks during the first second after filling are ignored.
      if (!isClickable) return;

      onModSelected?.Invoke(playerMods, enemyMods);

      MasterAudio.PlaySoundAndForget("EVENT Mod Selected");
   }

   IEnumerator EnableClickable()
   {
      yield return waitTime;
      isClickable = true;
   }

   public void OnPointerEnter(PointerEventData eventData)
   {
      outlineObj.SetActive(true);
   }

   public void OnPointerExit(PointerEventData eventData)
   {
      outlineObj.SetActive(false);
   }

   /// <summary>
   /// Clears the outline when the card is disabled, so it is not still outlined when shown again.
   /// </summary>
   private void OnDisable()
   {
      outlineObj.SetActive(false);
   }
}
