/*
 * A level reward whose unlock action does nothing. The manager still marks it unlocked and saves
 * it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "", menuName = "Progression/Rewards/Unlock Diablo Mod")]
public class UnlockDiffModReward : ProgReward
{
    public override void UnlockReward()
    {
    }
}
