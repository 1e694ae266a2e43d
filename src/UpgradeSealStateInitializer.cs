/*
 * Shows an object only while the fourth-tier upgrade in one direction is unsealed in the spirit's
 * saved progress. The state is set at Start, on each enable when setOnEnable is on, on every
 * unseal event, and whenever SetUpgrades swaps in new spirit data. With no spirit data, or with a
 * direction other than Left, Middle or Right, the object is left unchanged.
 */
using UnityEngine;

public class UpgradeSealStateInitializer : MonoBehaviour
{
    [SerializeField]
    private SpiritProgData refSpiritData;
    [SerializeField]
    private UpgradeDirection upgDir;
    [SerializeField]
    private GameObject unlockedObj;
    [SerializeField]
    private UpgradeUnsealer myUnsealer;
    [SerializeField]
    private bool setOnEnable = true;

    private void Start()
    {
        SetState();
        // Falls back to an unsealer on the same GameObject when none was assigned.
        if (myUnsealer is null)
        {
            myUnsealer = GetComponent<UpgradeUnsealer>();
        }
        if (myUnsealer != null)
        {
            myUnsealer.onUnseal += SetState;
        }
    }
    private void OnEnable()
    {
        if (setOnEnable)
        {
            SetState();
        }
    }
    private void SetState()
    {
        if (refSpiritData == null) { return; }

        SpiritProgData progData = SpiritProgLoader.LoadData(refSpiritData);
        bool isUnsealed;
        switch (upgDir)
        {
            default: return;
            case UpgradeDirection.Left: isUnsealed = !progData.t4LeftSealed; break;
            case UpgradeDirection.Middle: isUnsealed = !progData.t4MidSealed; break;
            case UpgradeDirection.Right: isUnsealed = !progData.t4RightSealed; break;
        }
        unlockedObj.SetActive(isUnsealed);
    }
    public void SetUpgrades(SpiritProgData progData)
    {
        refSpiritData = progData;
        SetState();
    }
    private void OnDestroy()
    {
        if (myUnsealer != null)
        {
            myUnsealer.onUnseal -= SetState;
        }
    }
}
