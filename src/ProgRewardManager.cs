/*
 * Groups progression rewards by the level that grants them and unlocks them by level. The
 * container registers rewards through AddReward in Awake. Start loads the player's progress and
 * replays the unlocks for every level already reached. PlayerExpHandler calls UnlockRewards for
 * newly gained levels and GetRewards for the list it shows. Each unlock is saved per reward
 * through ProgRewardSaver.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProgRewardManager : MonoBehaviour
{
    private Dictionary<int, List<ProgReward>> levelRewardsDict = new Dictionary<int, List<ProgReward>>();

    [SerializeField]
    private PlayerProgData playerProgData; 

    private void Start()
    {
        // The loaded data replaces the serialized reference before currentLevel is read.
        playerProgData = PlayerProgLoader.LoadData(playerProgData);
        CheckForPreviouslyUnlockedRewards();
    }

    public void AddReward(ProgReward reward)
    {
        // Rewards that share a level end up in the same list, in the order they were added.
        int lvl = reward.levelUnlockedAt;

        if (levelRewardsDict.ContainsKey(lvl))
        {
            levelRewardsDict[lvl].Add(reward);
        }
        else
        {
            List<ProgReward> rewards = new List<ProgReward>();
            rewards.Add(reward);
            levelRewardsDict.Add(lvl, rewards);
        }
    }

    public void UnlockRewards(int level)
    {
        if(levelRewardsDict.ContainsKey(level) == false)
        {
            return;
        }

        List<ProgReward> rewardsThisLvl = levelRewardsDict[level];

        for(int i = 0; i < rewardsThisLvl.Count; i++)
        {
            // A reward that is already unlocked is skipped, unless it implements
            // IRetryableProgReward, in which case its action runs again and it is saved again.
            if (rewardsThisLvl[i].hasBeenUnlocked)
            {
                if(rewardsThisLvl[i] is IRetryableProgReward)
                {
                    rewardsThisLvl[i].UnlockReward();
                    rewardsThisLvl[i].hasBeenUnlocked = true;
                    ProgRewardSaver.SaveData(rewardsThisLvl[i]);
                }

                continue;
            }

            rewardsThisLvl[i].UnlockReward();
            rewardsThisLvl[i].hasBeenUnlocked = true;
            ProgRewardSaver.SaveData(rewardsThisLvl[i]);
        }
    }

    private void CheckForPreviouslyUnlockedRewards()
    {
        // Replays levels 1 through currentLevel. For example, at level 3 it calls UnlockRewards
        // for 1, 2 and 3, which re-applies only the retryable rewards that were already unlocked.
        for(int i = 0; i < playerProgData.currentLevel; i++)
        {
            UnlockRewards(i + 1);
        }
    }

    public List<ProgReward> GetRewards(int level)
    {
        if(levelRewardsDict.ContainsKey(level))
        {
            // Returns the stored list itself, so changes a caller makes to it alter the manager's
            // data. A level with no rewards gives null.
            return levelRewardsDict[level];
        }

        return null;
    }

    /// <summary>
    /// Levels without rewards are skipped. The result is a new list and may be empty.
    /// </summary>
    public List<ProgReward> GetRewards(List<int> levels)
    {
        List<ProgReward> allRewards = new List<ProgReward>();

        for(int i = 0; i < levels.Count; i++)
        {
            List<ProgReward> lvlRewards = GetRewards(levels[i]);

            if(lvlRewards != null)
            {
                for(int j = 0; j < lvlRewards.Count; j++)
                {
                    allRewards.Add(lvlRewards[j]);
                }
            }
        }

        return allRewards;
    }
}
