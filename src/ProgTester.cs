/*
 * Inspector-driven helpers for exercising progression features. Each public method forwards the
 * values set on this component to the matching handler, unlocker or ES3 call. TestVictory,
 * TestDefeat and UnsealTier have empty bodies.
 */
using UnityEngine;

public class ProgTester : MonoBehaviour
{
    public PlayerExpHandler expHandler;
    public HallowedRuneHandler runeHandler;
    public EndGameState state;

    public int stagesPassed;

    public int runeCt;

    public SpiritProgData spiritToUnlock;
    public SpiritUnlocker spiritUnlocker;

    public UpgradeUnsealer unsealer;
    public SpiritProgData spiritToUnseal;
    public UpgradeDirection upgDir;

    public string keyToDelete;

    public MapProgData setProgData;
    public ChapterProgData setChData;
    public MapCompletionHandler compHandler;

    public ChapterProgData chToUnlock;

    public void TestVictory()
    {
    }
    public void TestDefeat()
    {
    }
    public void TestRuneModify()
    {
        // runeCt can be negative, which removes runes.
        runeHandler.ModifyRuneCountBy(runeCt);
    }
    public void UnlockSpirit()
    {
        spiritUnlocker.UnlockSpirit(spiritToUnlock);
    }
    public void UnsealTier()
    {
    }

    public void DeleteKey()
    {
        // Deletes whatever ES3 holds under keyToDelete.
        ES3.DeleteKey(keyToDelete);
    }

    public void SetSelectedMap()
    {
        // The selected map must be set before CompleteMap is used.
        compHandler.SetSelectedMap(setProgData, setChData);
    }
    public void CompleteMap()
    {
        compHandler.SetMapCompleted();
    }

    public void UnlockChapter()
    {
        ChapterUnlocker.UnlockChapter(chToUnlock);
    }
}
