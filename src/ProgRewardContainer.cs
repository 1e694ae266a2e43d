/*
 * Turns the inspector's reward assets into loaded runtime copies in Awake and registers each one
 * with the ProgRewardManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProgRewardContainer : MonoBehaviour
{
    [SerializeField]
    private ProgRewardManager rewardManager;

    public List<ProgReward> rewards;

    private void Awake()
    {
        AddRewardsToDict();
    }

    private void AddRewardsToDict()
    {
        for(int i = 0; i < rewards.Count; i++)
        {
            // The list entry is replaced with the copy returned by the loader, so later code works
            // on that copy and not on the asset.
            rewards[i] = ProgRewardLoader.LoadData(rewards[i]);
            rewardManager.AddReward(rewards[i]);
        }
    }

}
