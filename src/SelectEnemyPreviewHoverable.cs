/*
 * Shows the preview manager's enemy list for the wave number set on this object on pointer enter,
 * and hides the previews on pointer exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DarkTonic.MasterAudio;

public class SelectEnemyPreviewHoverable : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
   [SerializeField] private SelectEnemyPreviewManager prevManager;
   [SerializeField] private int                       myWaveNum;

   public void OnPointerEnter(PointerEventData eventData)
   {
      prevManager.EnableAtWave(myWaveNum);
   }

   public void OnPointerExit(PointerEventData eventData)
   {
      prevManager.DisablePreviews();
   }
}
