/*
 * Toggles a pause menu from the keyboard escape action. Opening it swaps the game panel for the
 * menu, blurs the screen and pauses time; closing it reverses those steps and first hides each
 * object in objectsToDisable. The input handler is added in Awake and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.InputSystem;

public class EscMenu : MonoBehaviour
{
   public MoveablePanel      escPanel;
   public MoveablePanel      gamePanel;
   public VolumeBlur         volumeBlur;
   public TimeScaleHandler   timescale;
   public List<GameObject>   objectsToDisable;

   private Controls  controls;

   private void Awake()
   {
      controls = InputManager.inputActions;
      controls.Keyboard.EnterEscMenu.performed += TogglePanel;
   }

   private void TogglePanel(InputAction.CallbackContext ctx) => TogglePanel();

   private void TogglePanel()
   {
      // Escape toggles the menu only in the selecting input state and only while neither upgrade
      // panel is open.
      if (InputStateManager.currentState != InputStateManager.selectingState) return;

      if (UpgradeTreePanel.I.panel.gameObject.activeSelf) return;

      if (UpgradePanel.I.panel.gameObject.activeSelf) return;

      if (escPanel.gameObject.activeSelf) DisablePanel();

      else EnablePanel();
   }

   private void EnablePanel()
   {
      escPanel.AnimateIn();
      gamePanel.AnimateOut();
      volumeBlur.BlurScreen();
      timescale.EnablePause();
   }

   public void DisablePanel()
   {
      // Each listed object is switched off before the panel leaves, so none are still shown the
      // next time it opens.
      for (int i = 0; i < objectsToDisable.Count; i++) objectsToDisable[i].SetActive(false);

      escPanel.AnimateOut();
      gamePanel.AnimateIn();
      volumeBlur.ResetBlur();
      timescale.DisablePause();
   }

   private void OnDestroy()
   {
      controls.Keyboard.EnterEscMenu.performed -= TogglePanel;
   }
}
