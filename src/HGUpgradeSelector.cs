/*
 * Represents one of the three third-tier upgrade choices in the upgrade panel. SetUpgrade, called
 * by the panel, stores the tier, index, spirit data and tree, fills this selector's own displayer
 * and updates its seal-state object. SelectUpgrade then fills the tier-three displayer and the two
 * next-tier displayers, and hands the spirit data and this selector's direction to the unsealer.
 * It also reloads the saved progress to set the panel's unseal button and plays a sound.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class HGUpgradeSelector : MonoBehaviour
{
    [SerializeField]
    private GameObject selectedObj;

    [Header("Displayer References")]
    public UpgradeDisplayer t3Displayer;
    public UpgradeDisplayer leftDisplayer;
    public UpgradeDisplayer rightDisplayer;

    [Header("Unlocker references")]
    [SerializeField]
    private UpgradeUnsealer unsealer;

    [SerializeField]
    private UpgradeDirection myUpgDir;

    [SerializeField]
    private HGUpgradePanel upgradePanel;

    //REFERENCES
    private UpgradeSealStateInitializer sealStateInitializer;
    private SpiritProgData mySpiritData;
    private UpgradeDisplayer myDisplayer;
    private UpgradeTier myUpgradeTier;
    private UpgradeTier nextUpgradeTier;
    private UpgradeTree myTree;
    private int myUpgradeIndex;
    

    private void Awake()
    {
        myDisplayer = GetComponent<UpgradeDisplayer>();
        sealStateInitializer = GetComponent<UpgradeSealStateInitializer>();
    }
    public void SetUpgrade(UpgradeTier upgradeTier, int index, SpiritProgData spiritData, UpgradeTree tree)
    {
        myUpgradeTier = upgradeTier;
        myUpgradeIndex = index;
        mySpiritData = spiritData;
        myTree = tree;
        // Caches the chosen upgrade's next tier; FillDisplayers shows its entries 0 and 1 on the
        // left and right displayers.
        nextUpgradeTier = upgradeTier.upgrades[index].nextTier;
        myDisplayer.FillOutUpgrade(upgradeTier, index);
        sealStateInitializer.SetUpgrades(spiritData);
    }

    public void SelectUpgrade()
    {
        FillDisplayers();
        unsealer.SetUpgrade(mySpiritData, myUpgDir, myTree);
        CheckSealState();
        MasterAudio.PlaySound("HG Upgrade Select");
    }

    private void CheckSealState()
    {
        SpiritProgData progData = SpiritProgLoader.LoadData(mySpiritData);
        bool isSealed;
        switch (myUpgDir)
        {
            // A direction other than Left, Middle or Right leaves the panel's unseal button as it
            // was.
            default: return;
            case UpgradeDirection.Left: isSealed = progData.t4LeftSealed; break;
            case UpgradeDirection.Middle: isSealed = progData.t4MidSealed; break;
            case UpgradeDirection.Right: isSealed = progData.t4RightSealed; break;
        }
        // A sealed upgrade shows the unseal button, while an unsealed one shows the unsealed-state
        // object.
        if (isSealed)
        {
            upgradePanel.SetSealButtonOn();
        }
        else
        {
            upgradePanel.SetSealButtonUnsealed();
        }
    }
    private void FillDisplayers()
    {
        t3Displayer.FillOutUpgrade(myUpgradeTier, myUpgradeIndex);
        leftDisplayer.FillOutUpgrade(nextUpgradeTier, 0);
        rightDisplayer.FillOutUpgrade(nextUpgradeTier, 1);
    }
    private void OnDisable()
    {
        selectedObj.SetActive(false);
    }
}
