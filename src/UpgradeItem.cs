/*
 * One purchasable upgrade row. SetUpgrade fills the text, icon and cost, shows exactly one of
 * checkmark, lock, sealed marker or buy button, and listens to the upgrade's resource so the cost
 * turns red when it is unaffordable. Buy asks the upgrade to purchase itself; for a one-time
 * upgrade it then marks the row bought and locks the rest of its tier before raising onPurchase.
 * The resource listener is removed in OnDisable.
 */
using UnityEngine;
using TMPro;
using DarkTonic.MasterAudio;
using UnityEngine.UI;
using I2.Loc;

public class UpgradeItem : MonoBehaviour
{
    public Upgrade upgrade;
    public TextMeshProUGUI titleTmp;
    public TextMeshProUGUI descTmp;
    public TextMeshProUGUI costTmp;
    public Image iconImage;

    public GameObject buyBtn;
    public GameObject checkmark;
    public GameObject lockObj;
    public GameObject sealedObj;

    //Data about what tier and path we are on
    public UpgradePath upgradePath;
    public UpgradeTier thisTier;

    public Image resourceImage;
    [Space]
    public RectTransform soulsRt;

    // Long Desc 
    public GameObject longDescHover; 
    public GameObject longDescPanel;
    public TextMeshProUGUI longDescTmp;

    public event System.Action onPurchase;


    public void SetUpgrade(Upgrade u, UpgradeTier tier)
    {
        upgrade = u;
        titleTmp.text = LocalizationManager.GetTranslation(u.label);
        descTmp.text = LocalizationManager.GetTranslation(u.desc);
        costTmp.text = u.Cost.ToString();
        thisTier = tier;
        iconImage.sprite = u.Icon;

        //enables buy button, checkmark, or lock
        buyBtn.SetActive(false);
        // Every state object is cleared first so that only the branch below turns one back on.
        lockObj.SetActive(false);
        checkmark.SetActive(false);
        sealedObj.SetActive(false);

        // The precedence is purchased, then locked, then sealed, and only otherwise the buy
        // button.
        if (u.purchased)
        {
            checkmark.SetActive(true);
        }
        else if (u.locked)
        {
            lockObj.SetActive(true);
        }
        else if (u.isSealed)
        {
            sealedObj.SetActive(true);
        }
        else
        {
            buyBtn.SetActive(true);
        }

        SetCostColor();
        SetLongDesc(u);
        resourceImage.sprite = upgrade.handler.resourceType.sprite;
        // Subscribing keeps the cost colour current while the resource changes; OnDisable removes
        // this handler.
        upgrade.handler.resourceType.OnChange += SetCostColor;

        // Rebuilding lets the souls layout fit the new cost text and icon.
        LayoutRebuilder.ForceRebuildLayoutImmediate(soulsRt);
    }

    public void Buy()
    {
        // Clicks on an upgrade that is already purchased or locked are ignored.
        if (upgrade.purchased || upgrade.locked)
        {
            return;
        }

        // A failed purchase leaves the row unchanged and raises no event.
        if (!upgrade.Purchase())
            return;

        // A repurchasable upgrade keeps its buy button and leaves the other upgrades in the tier
        // open.
        if (!upgrade.canRepurchase)
        {
            buyBtn.SetActive(false);
            checkmark.SetActive(true);

            LockOtherUpgrades();
        }

        onPurchase?.Invoke();
        
    }

    /// <summary>
    /// gets all upgrades in the same tier that are not purchased and locks them
    /// </summary>
    private void LockOtherUpgrades()
    {
        //there should be_ 3 upgrades
        foreach (var u in thisTier.upgrades)
        {
            // Every other upgrade in the tier is locked, whatever its purchased state; only this
            // row's upgrade, compared by reference, is left alone.
            if (u != upgrade)
                u.locked = true;
        }
    }

    private void SetLongDesc(Upgrade u)
    {
        longDescHover.SetActive(!string.IsNullOrEmpty(u.descLong));
        longDescTmp.SetText(LocalizationManager.GetTranslation(u.descLong));
    }

    private void SetCostColor()
    {
        // The cost shows red when the resource count is strictly below the cost and white when it
        // is equal or above.
        if (upgrade.handler.resourceType.Count < upgrade.Cost)
        {
            costTmp.color = Color.red;
            return;
        }

        costTmp.color = Color.white;
    }

    private void OnDisable()
    {
        upgrade.handler.resourceType.OnChange -= SetCostColor;

        longDescPanel.SetActive(false);
    }

}
