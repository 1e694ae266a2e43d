/*
 * Holds the player's hallowed rune count in the shared progress data and saves it on every change,
 * then raises onModify.
 */
using UnityEngine;

public class HallowedRuneHandler : PlayerProgSaver
{
    public int RuneCount => myPlayerProgData.hallowedRuneCount;
    public event System.Action onModify;

    public void ModifyRuneCountBy(int ct)
    {
        // A call made before Start has run would find no data, so the data is fetched here on
        // demand.
        if(myPlayerProgData == null)
        {
            GetData();
        }

        // A negative amount spends runes. UpgradeUnsealer passes the negated cost.
        myPlayerProgData.hallowedRuneCount += ct;
        SaveData();
        onModify?.Invoke();
    }
}
