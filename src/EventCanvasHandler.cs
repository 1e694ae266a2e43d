/*
 * Switches the canvas between the main panels and the event mod card panel, and sets a speed-lines
 * material colour to match. Showing the cards blurs the screen, animates every main panel out and
 * sets the on colour; hiding them reverses each step. HandleEventStart and HandleModSelected swap
 * the hide-buttons object and the start button.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Rendering.Universal;

public class EventCanvasHandler : MonoBehaviour
{
   public List<MoveablePanel>             mainPanels;

   public GameObject                      hideButtonsObj;
   public GameObject                      startBtnObj;
   public MoveablePanel                   eventModPanel;
   public VolumeBlur                      volumeBlur;

   public UniversalRenderPipelineAsset    pipelineAsset;

   public Material   speedLinesMat;
   public Color      speedColorOn;
   public Color      speedColorOff;

   private void Start()
   {
      // A material asset changed at run time can keep that change. So the off colour is set again
      // at Start, after a mod is chosen, in OnDestroy and on quit.
      speedLinesMat.SetColor("_Colour", speedColorOff);
   }

   public void HandleEventStart()
   {
      hideButtonsObj.SetActive(true);
      startBtnObj.SetActive(false);
   }

   public void HandleModSelected()
   {
      hideButtonsObj.SetActive(false);
      startBtnObj.SetActive(true);
      speedLinesMat.SetColor("_Colour", speedColorOff);
   }

   public void ShowModCards()
   {
      volumeBlur.BlurScreen();
      for (int i = 0; i < mainPanels.Count; i++) mainPanels[i].AnimateOut();
      eventModPanel.AnimateIn();
      speedLinesMat.SetColor("_Colour", speedColorOn);
   }

   public void HideModCards()
   {
      for (int i = 0; i < mainPanels.Count; i++) mainPanels[i].AnimateIn();
      eventModPanel.AnimateOut();
      volumeBlur.ResetBlur();
      speedLinesMat.SetColor("_Colour", speedColorOff);
   }

   private void OnDestroy()
   {
      speedLinesMat.SetColor("_Colour", speedColorOff);
   }

   private void OnApplicationQuit()
   {
      speedLinesMat.SetColor("_Colour", speedColorOff);
   }
}
