/*
 * A level reward that unlocks the assigned spirit through the progression manager's spirit
 * unlocker. It is not retryable, so the manager runs the unlock only once.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "", menuName = "Progression/Rewards/Unlock Spirit")]
public class UnlockSpiritReward : ProgReward
{
    public SpiritProgData spiritToUnlock;

    public override void UnlockReward()
    {
        ProgressionManager.I.spiritUnlocker.UnlockSpirit(spiritToUnlock);
    }
}
