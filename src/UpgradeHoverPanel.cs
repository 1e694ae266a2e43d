/*
 * A singleton tooltip that follows the mouse each frame. FillText writes an upgrade's translated
 * title, description, cost and icon and animates the panel in, and DisablePanel animates it out.
 */
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class UpgradeHoverPanel : MonoBehaviour
{
    public static UpgradeHoverPanel I;

    public Image icon;

    public TextMeshProUGUI titleTmp;
    public TextMeshProUGUI costTmp;
    public TextMeshProUGUI descTmp;

    public MoveablePanel panel;

    public RectTransform panelRt;

    private void Awake()
    {
        if (I != null) { Destroy(gameObject); return; }
        I = this;
    }

    private void Update()
    {
        // Reads the pointer through the Input System's current mouse, so the tooltip tracks it
        // every frame.
        transform.position = Mouse.current.position.ReadValue();
    }

    public void FillText(Upgrade u)
    {
        if (u == null) return;
        titleTmp.text = I2.Loc.LocalizationManager.GetTranslation(u.label);
        descTmp.text = I2.Loc.LocalizationManager.GetTranslation(u.desc);
        if (costTmp != null)
        {
            // The translated template takes the cost as its first placeholder; the cost is skipped
            // when costTmp is not assigned.
            costTmp.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("UI.UPGRADETREE.SOULCOST"), u.Cost.ToString());
        }
        icon.sprite = u.Icon;

        panel.AnimateIn();
    }

    public void DisablePanel()
    {
        // Skips AnimateOut when the panel is already inactive.
        if (!panel.gameObject.activeSelf) return;
        panel.AnimateOut();
    }
}
