/*
 * A hover panel with three text fields. Each FillPanelDesc overload shows only the fields it fills
 * and hides the rest, then sets the text and activates the panel.
 */
using TMPro;
using UnityEngine;

public class DescHoverPanel : HoverPanel
{
    public TextMeshProUGUI titleTmp;
    public TextMeshProUGUI descTmp;
    public TextMeshProUGUI descDarkTmp;

    public void FillPanelDesc(string desc)
    {
        // Hiding the unused fields keeps text from an earlier call with more fields from staying
        // visible.
        titleTmp.gameObject.SetActive(false);
        descTmp.gameObject.SetActive(true);
        descDarkTmp.gameObject.SetActive(false);
        
        descTmp.SetText(desc);
        
        ActivatePanel();
    }

    public void FillPanelDesc(string title, string desc)
    {
        titleTmp.gameObject.SetActive(true);
        descTmp.gameObject.SetActive(true);
        descDarkTmp.gameObject.SetActive(false);
        
        titleTmp.SetText(title);
        descTmp.SetText(desc);
        
        ActivatePanel();
    }

    public void FillPanelDesc(string title, string desc, string descDark)
    {
        titleTmp.gameObject.SetActive(true);
        descTmp.gameObject.SetActive(true);
        descDarkTmp.gameObject.SetActive(true);
        
        titleTmp.SetText(title);
        descTmp.SetText(desc);
        descDarkTmp.SetText(descDark);
        
        ActivatePanel();
    }
}
