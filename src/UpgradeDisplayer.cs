/*
 * Displays one upgrade, chosen by index from an UpgradeTier, in whichever text, image and
 * long-description fields are assigned; unassigned fields are skipped. It fills itself on enable
 * when fillOnEnable is set, or on demand through the overload that sets the tier and index first.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class UpgradeDisplayer : MonoBehaviour
{
    public UpgradeTier myUpgradeTier;
    public int upgradeIndex; //a index of the upgrade in the tier. Tier has 3 upgrades
    public TextMeshProUGUI upgradeName;
    public TextMeshProUGUI upgradedesc;
    public TextMeshProUGUI upgradeDescLong;
    public GameObject longDescObj;
    public TextMeshProUGUI upgradeCost;
    public Image upgradeImage;

    public bool fillOnEnable = true;

    /// <summary>
    /// Fills out the upgrades set with the upgrades from the tier specified
    /// </summary>
    public void FillOutUpgrade()
    {
        // Without a tier there is nothing to show, and the fields keep their current content.
        if (myUpgradeTier == null)
            return;

        //check derp copy on inspector
        if (upgradeIndex >= myUpgradeTier.upgrades.Count)
        {
            Debug.LogError($"Error: no upgrades found");
            return;
        }

        Upgrade upgrade = myUpgradeTier.upgrades[upgradeIndex];

        if (upgradeName != null)
            upgradeName.SetText(LocalizationManager.GetTranslation(upgrade.label));
        if (upgradedesc != null)
            upgradedesc.SetText(LocalizationManager.GetTranslation(upgrade.desc));
        if (upgradeCost != null)
            upgradeCost.SetText(string.Format(
                LocalizationManager.GetTranslation("UI.UPGRADETREE.SOULCOST"),
                upgrade.cost
            ));
        if (upgradeImage != null)
            upgradeImage.sprite = upgrade.Icon;
        if (longDescObj != null)
            longDescObj.SetActive(!string.IsNullOrEmpty(upgrade.descLong));
        if (upgradeDescLong != null)
            upgradeDescLong.SetText(LocalizationManager.GetTranslation(upgrade.descLong));
    }

    public void FillOutUpgrade(UpgradeTier tier, int index)
    {
        myUpgradeTier = tier;
        upgradeIndex = index;
        FillOutUpgrade();
    }

    private void OnEnable()
    {
        if (fillOnEnable)
            FillOutUpgrade();
    }
}
