/*
 * Makes a runtime copy of a reward asset and, when a save exists under its key, takes only the
 * stored unlocked flag from it.
 */
using UnityEngine;

public class ProgRewardLoader : MonoBehaviour
{
    public static ProgReward LoadData(ProgReward refData)
    {
        // Instantiate copies the ScriptableObject, so changing the flag does not alter the asset
        // itself.
        ProgReward myReward = Instantiate(refData);

        if(!ES3.KeyExists(refData.saveFileKey))
        {
            // When there is no save yet, the copy keeps whatever hasBeenUnlocked the asset had.
            return myReward;
        }

        ProgReward loadedReward = ES3.Load<ProgReward>(refData.saveFileKey);
        myReward.hasBeenUnlocked = loadedReward.hasBeenUnlocked;

        return myReward;
    }
}
