/*
 * Shows the instruction text for the creation step and the confirm button, reading its counts from
 * the handler singleton. The handler reruns SetPanelDesc after every selection change, and Confirm
 * hands off to the handler before the panel animates away.
 */
using I2.Loc;
using TMPro;
using UnityEngine;

public class HellementCreationPanel : MonoBehaviour
{
    public TextMeshProUGUI panelTmp;
    public GameObject confirmButton;

    public MoveablePanel myPanel;

    public void SetPanelDesc()
    {
        HellementCreationHandler handler = HellementCreationHandler.I;

        // Reaching the target exactly swaps the instructions for the confirm text and shows the
        // button.
        if(handler.selectedTiles.Count == handler.tileSelectionCount)
        {
            EnableConfirmation();
            return;
        }

        int remaining = handler.tileSelectionCount - handler.selectedTiles.Count;
        string descKey;
        string hellement = "";
        if (handler.eleSelectType == HellementSelectionType.Any)
            descKey = "UI.HELLEMENTCREATION.ANYCREATIONTOOLTIP";
        else
        {
            descKey = "UI.HELLEMENTCREATION.RANDOMCREATIONTOOLTIP";
            hellement = LocalizationManager.GetTranslation("HELLEMENT." + handler.selectedElementType.ToString().ToUpper() + ".LABEL");
        }
        // remaining fills {0} and, outside Any element mode, the element label fills {1}. For
        // example, 3 to pick with 1 chosen shows 2.
        panelTmp.SetText(string.Format(LocalizationManager.GetTranslation(descKey), remaining, hellement));
        confirmButton.SetActive(false);
    }

    public void EnablePanel()
    {
        gameObject.SetActive(true);
        myPanel.AnimateIn();
        SetPanelDesc();
    }

    private void EnableConfirmation()
    {
        string desc = LocalizationManager.GetTranslation("UI.HELLEMENTCREATION.CONFIRMTOOLTIP");
        panelTmp.SetText(desc);
        confirmButton.SetActive(true);
    }

    public void Confirm()
    {
        HellementCreationHandler.I.ConfirmSelection();

        myPanel.AnimateOut();
    }
}
