/*
 * A level reward that grants runeCt hallowed runes through the progression manager's rune handler.
 * It is not retryable, so the manager grants the runes only once.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "", menuName = "Progression/Rewards/Unlock Hallowed Rune")]
public class UnlockHallowedRuneReward : ProgReward
{
    public int runeCt = 1;
    public override void UnlockReward()
    {
        ProgressionManager.I.runeHandler.ModifyRuneCountBy(runeCt);
    }
}
