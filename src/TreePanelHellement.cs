/*
 * One element choice in an upgrade tree panel. FillUpgrade stores the tree and element and shows
 * that element's translated title and sprite, and SetState dims or marks the choice. Hovering
 * fills the shared hellement bonus panel with the stored tree and element, and leaving the pointer
 * hides it. The bonus panel comes from the inspector unless CanvasPanelManager.I exists at Start,
 * in which case that manager's panel replaces it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TreePanelHellement : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject placedIndicator;

    public Image icon;

    public TextMeshProUGUI labelTmp;

    public CanvasGroup cg;

    private UpgradeTree myTree;
    private ElementType myElement;

    [SerializeField] private HellementBonusPanel hellementBonusPanel;

    void Start()
    {
        if (CanvasPanelManager.I != null)
            hellementBonusPanel = CanvasPanelManager.I.hellementBonusPanel;
    }

    public void FillUpgrade(UpgradeTree tree, ElementType element)
    {
        myTree = tree;
        myElement = element;

        // Only Fire, Lightning and Wind set a title and sprite; any other element leaves the label
        // and icon as they were.
        switch (element)
        {
            case ElementType.Fire:
                labelTmp.text = I2.Loc.LocalizationManager.GetTranslation(tree.fireTitle);
                icon.sprite = tree.fireSprite;
                break;
            case ElementType.Lightning:
                labelTmp.text = I2.Loc.LocalizationManager.GetTranslation(tree.lightningTitle);
                icon.sprite = tree.lightningSprite;
                break;
            case ElementType.Wind:
                labelTmp.text = I2.Loc.LocalizationManager.GetTranslation(tree.windTitle);
                icon.sprite = tree.windSprite;
                break;

        }
    }

    public void SetState(TreePanelItem.UpgradeState state)
    {
        switch (state)
        {
            case (TreePanelItem.UpgradeState.Active):

                placedIndicator.SetActive(false);
                cg.alpha = 1f;
                break;

            case (TreePanelItem.UpgradeState.Inactive):

                placedIndicator.SetActive(false);
                // Inactive choices stay nearly transparent instead of being hidden.
                cg.alpha = 0.05f;
                break;

            case (TreePanelItem.UpgradeState.Purchased):

                placedIndicator.SetActive(true);
                cg.alpha = 1f;
                break;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Uses the tree and element from the last FillUpgrade call.
        hellementBonusPanel.FillPanel(myTree, myElement);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        hellementBonusPanel.DisablePanel();
    }
}
