/*
 * A level reward that unlocks a chapter. Because it implements IRetryableProgReward,
 * ProgRewardManager runs the unlock again whenever that level's rewards are replayed.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "", menuName = "Progression/Rewards/Unlock Chapter")]
public class UnlockChapterReward : ProgReward, IRetryableProgReward
{
    public ChapterProgData chapterToUnlock;

    public override void UnlockReward()
    {
        ChapterUnlocker.UnlockChapter(chapterToUnlock);
    }
}
