/*
 * Shows one upgrade in a tree panel. FillUpgrade sets the icon, translated label and lock object.
 * SetState switches the purchased marker, transparency and label colour. Hovering shows or hides
 * the shared UpgradeHoverPanel. ResetToDefault clears the item back to a placeholder, and Awake
 * calls it unless resetOnAwake is turned off.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TreePanelItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public enum UpgradeState
    {
        Active, Inactive, Purchased
    }
    public Upgrade upgrade;

    public Image image;
    public Sprite defaultSprite;

    public TextMeshProUGUI labelTmp;

    public GameObject purchasedIndicator, lockObj;
    public CanvasGroup cg;

    public bool resetOnAwake = true;

    void Awake()
    {
        if (resetOnAwake)
        {
            ResetToDefault();
        }   
    }

    public void FillUpgrade(Upgrade u)
    {
        upgrade = u;
        image.sprite = u.Icon;
        labelTmp.text = I2.Loc.LocalizationManager.GetTranslation(u.label);

        // lockObj is visible exactly while the upgrade is sealed.
        lockObj.SetActive(u.isSealed);
    }

    public void SetState(UpgradeState state)
    {
        switch (state)
        {
            case (UpgradeState.Active):

                purchasedIndicator.SetActive(false);
                cg.alpha = 1f;

                labelTmp.color = Color.white;
                break;

            case (UpgradeState.Inactive):

                purchasedIndicator.SetActive(false);
                // Inactive items are nearly transparent and their label is greyed.
                cg.alpha = 0.05f;

                labelTmp.color = Color.gray;
                break;

            case (UpgradeState.Purchased):

                purchasedIndicator.SetActive(true);
                cg.alpha = 1f;

                labelTmp.color = Color.white;
                break;
        }
    }


    public void OnPointerEnter(PointerEventData eventData)
    {
        // After ResetToDefault the upgrade is null, so placeholder items show no hover panel.
        if (upgrade == null) return;
        UpgradeHoverPanel.I.FillText(upgrade);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (upgrade == null) return;
        UpgradeHoverPanel.I.DisablePanel();
    }

    public void ResetToDefault()
    {
        // Clearing upgrade is what turns off both hover handlers.
        upgrade = null;
        image.sprite = defaultSprite;
        labelTmp.text = "No Upgrade";
    }
}
