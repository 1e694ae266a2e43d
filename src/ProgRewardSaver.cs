/*
 * Writes a reward to ES3 under that reward's own save key.
 */
using UnityEngine;

public class ProgRewardSaver : MonoBehaviour
{
    public static void SaveData(ProgReward reward)
    {
        ES3.Save(reward.saveFileKey, reward);
    }
}
