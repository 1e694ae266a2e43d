/*
 * Drives the panel that shows a selected spirit's three third-tier upgrades and its unseal button.
 * FillPanel stores the tree and the spirit data, then passes them, together with tier indices 0, 1
 * and 2, to the left, middle and right selectors. The unseal button has three states: both objects
 * hidden, the unseal button shown, or the unsealed-state object shown. Awake and OnDisable return
 * the panel to its reset view with both objects hidden. An unseal event from the unsealer plays
 * particles and switches to the unsealed state.
 */
using TMPro;
using UnityEngine;

public class HGUpgradePanel : MonoBehaviour
{
    [SerializeField]
    private GameObject resetObj;
    [SerializeField]
    private GameObject upgradesObj;

    [SerializeField]
    private HGUpgradeSelector leftSelector;
    [SerializeField]
    private HGUpgradeSelector midSelector;
    [SerializeField]
    private HGUpgradeSelector rightSelector;

    [SerializeField]
    private TextMeshProUGUI spiritNameTmp;

    [SerializeField]
    private GameObject unsealButton;
    [SerializeField]
    private GameObject unsealButtonSealed;

    [SerializeField]
    private UpgradeUnsealer unsealer;

    [SerializeField]
    private ParticleSystem unsealerPs;

    private UpgradeTree selectedTree;
    private SpiritProgData selectedSpirit;

    private void Awake()
    {
        ResetPanel();
        // The handler is subscribed in Awake and removed only in OnDestroy, so it stays attached
        // while the panel is disabled.
        unsealer.onUnseal += HandleNewUnseal;
    }

    public void FillPanel(UpgradeTree tree, SpiritProgData spiritData, string spiritName)
    {
        selectedTree = tree;
        selectedSpirit = spiritData;
        UpgradeTier t3 = tree.upgradeTiers[2];
        FillSelectors(t3);
        spiritNameTmp.SetText(spiritName);
    }
    private void FillSelectors(UpgradeTier tier3)
    {
        leftSelector.SetUpgrade(tier3, 0, selectedSpirit, selectedTree);
        midSelector.SetUpgrade(tier3, 1, selectedSpirit, selectedTree);
        rightSelector.SetUpgrade(tier3, 2, selectedSpirit, selectedTree);
    }
    public void ClearPanel()
    {
        selectedTree = null;
        selectedSpirit = null;
    }
    private void ResetPanel()
    {
        upgradesObj.SetActive(false);
        resetObj.SetActive(true);
        SetSealButtonOff();

    }
    public void SetSealButtonOff()
    {
        unsealButton.SetActive(false);
        unsealButtonSealed.SetActive(false);
    }
    public void SetSealButtonOn()
    {
        unsealButton.SetActive(true);
        unsealButtonSealed.SetActive(false);
    }

    public void SetSealButtonUnsealed()
    {
        unsealButton.SetActive(false);
        unsealButtonSealed.SetActive(true);
    }

    

    private void HandleNewUnseal()
    {
        unsealerPs.Play();
        SetSealButtonUnsealed();
    }
    private void OnDisable()
    {
        ResetPanel();
    }
    private void OnDestroy()
    {
        unsealer.onUnseal -= HandleNewUnseal;
    }
    
}
