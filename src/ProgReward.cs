/*
 * Base for level-up reward assets. Each has its own save key, the level that grants it, an
 * unlocked flag, and a label and sprite for display. Subclasses define what UnlockReward does.
 */
using UnityEngine;

public abstract class ProgReward : ScriptableObject
{
    public string saveFileKey;
    public int levelUnlockedAt;
    public bool hasBeenUnlocked;
    public string rewardLabel;
    public Sprite rewardSprite;

    public abstract void UnlockReward();

    private void DeleteKey()
    {
        ES3.DeleteKey(saveFileKey);
    }
}
