/*
 * Marks a spirit as unlocked in its saved progress.
 */
using UnityEngine;

public class SpiritUnlocker : SpiritProgSaver
{
    
    public void UnlockSpirit(SpiritProgData spiritProg)
    {
        // The stored copy is loaded, changed and saved, so the flag ends up in the save and not in
        // the passed-in object.
        SpiritProgData data = SpiritProgLoader.LoadData(spiritProg);
        Debug.Log("Unlocking spirit " + spiritProg.saveFileKey + ".");
        data.isUnlocked = true;
        SaveData(data);
    }
}
