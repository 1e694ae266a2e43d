/*
 * Spends hallowed runes to unseal one tier-4 upgrade direction of a spirit, and shows the cost in
 * a label. SetUpgrade chooses the spirit, the direction and the tree whose unsealCost applies, and
 * it must be called before UnsealUpgrade. UnsealUpgrade checks the target, the rune balance,
 * whether the spirit is unlocked and whether the chosen direction is still sealed. Only when every
 * check passes does it deduct the runes, save the spirit data, raise onUnseal and play a sound.
 * The cost label turns red when the player cannot afford the cost.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using TMPro;

public class UpgradeUnsealer : MonoBehaviour
{
    [SerializeField]
    private UpgradeDirection upgradeDirection;

    [SerializeField]
    private SpiritProgData spiritToUnseal;

    [SerializeField]
    private TextMeshProUGUI costTmp;

    private UpgradeTree selectedTree;

    private void Start()
    {
        UpdateCostTmp();
    }

    public event System.Action onUnseal;

    public void UnsealUpgrade()
    {
        if(spiritToUnseal == null)
        {
            return;
        }

        
        // selectedTree is set only by SetUpgrade, and this line reads it.
        int cost = selectedTree.unsealCost;

        // Having fewer runes than the cost ends the call with nothing spent.
        if(ProgressionManager.I.runeHandler.RuneCount < cost)
        {
            return;
        }

        // The flags are read from and written back to the loaded save copy, not from the
        // serialized reference.
        SpiritProgData spiritData = SpiritProgLoader.LoadData(spiritToUnseal);

        if(!spiritData.isUnlocked)
        {
            return;
        }

        switch (upgradeDirection)
        {
            case UpgradeDirection.Left:
                // A direction that is already unsealed returns before any runes are taken, so a
                // repeated click costs nothing.
                if(!spiritData.t4LeftSealed)
                {
                    return;
                }
                spiritData.t4LeftSealed = false;
                break;
            case UpgradeDirection.Middle:
                if(!spiritData.t4MidSealed)
                {
                    return;
                }
                spiritData.t4MidSealed = false;
                break;
            case UpgradeDirection.Right:
                if(!spiritData.t4RightSealed)
                {
                    return;
                }
                spiritData.t4RightSealed = false;    
                break;
        }

        // Runes are deducted only after the seal flag has changed, and the spirit data is saved
        // straight after. HallowedRuneHandler saves its own record separately.
        ProgressionManager.I.runeHandler.ModifyRuneCountBy(-cost);
        SpiritProgSaver.SaveData(spiritData);
        onUnseal?.Invoke();
        MasterAudio.PlaySound("HG Unseal");
    }

    public void SetUpgrade(SpiritProgData spirit, UpgradeDirection upgDir, UpgradeTree tree)
    {
        spiritToUnseal = spirit;
        upgradeDirection = upgDir;
        selectedTree = tree;
        
        UpdateCostTmp();
    }

    private void UpdateCostTmp()
    {
        // The label is left as it is until the spirit, the label and the tree are all present,
        // which is why Start can do nothing.
        if(spiritToUnseal == null || costTmp == null || selectedTree == null)
        {
            return;
        }


        int cost = selectedTree.unsealCost;
        int localRuneCount = ProgressionManager.I.runeHandler.RuneCount;

        costTmp.SetText(cost.ToString());

        // The colour reflects the rune balance at the moment of the call. It is refreshed only in
        // Start and SetUpgrade.
        if(localRuneCount < cost)
        {
            costTmp.color = Color.red;
        }
        else
        {
            costTmp.color = Color.white;
        }
    }
}
