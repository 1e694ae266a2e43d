/*
 * Awards experience after a run and turns it into player levels, unlocks the rewards for every
 * level gained, and hands the old and new values to an ExpBar for animation. Each public Handle
 * method stores the bar it is given, works out an amount for victory, tutorial, endless or defeat,
 * and passes it to GainExp. GainExp writes the new level and remainder into the shared progress
 * data and saves it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerExpHandler : PlayerProgSaver
{
    [SerializeField]
    private ProgRewardManager rewardManager;

    public int expPerLevel;
    public int expForThisTutorial;
    public bool isTutorial;

    public int expPerVictory = 2000;
    public int expPerStagePassed = 400;
    public int expPerEndlessHigh = 200;
    public int expPerEndlessLow = 50;
    
    private ExpBar expBar;

    private void GainExp(int exp)
    {
        int expSum = myPlayerProgData.currentExp + exp;
        // Integer division gives whole levels and the remainder carries over, so expPerLevel must
        // not be zero. For example, currentExp 700 plus 2000 with expPerLevel 1000 gives a sum of
        // 2700, two levels gained and 700 kept.
        int lvlsToGain = expSum / expPerLevel;
        int expToKeep = expSum % expPerLevel;
        List<int> excludedLevels = new List<int>();

        for(int i = 0; i < lvlsToGain; i++)
        {
            // Levels are unlocked one at a time, starting with the level after the current one.
            // Continuing the example from level 3, levels 4 and 5 are unlocked.
            rewardManager.UnlockRewards(myPlayerProgData.currentLevel + i + 1);
            excludedLevels.Add(myPlayerProgData.currentLevel + i + 1);
        }

        List<ProgReward> rewads = rewardManager.GetRewards(excludedLevels);

        // The bar is given the values from before the gain, because currentExp and currentLevel
        // are only updated below.
        expBar.InitializeBar(myPlayerProgData.currentLevel, myPlayerProgData.currentExp, exp, expPerLevel, rewads);
        expBar.BeginAnimation();
        myPlayerProgData.currentExp = expToKeep;
        myPlayerProgData.currentLevel += lvlsToGain;
        SaveData();
    }

    public void HandleExpVictory(ExpBar bar)
    {
        expBar = bar;
        int totalExp = expPerVictory;
        GainExp(totalExp);
    }
    public void HandleExpTutorial(ExpBar bar)
    {
        expBar = bar;
        GainExp(expForThisTutorial);
    }
    public void HandleExpEndless(ExpBar bar)
    {
        expBar = bar;
        int totalExp = 0;
        // The stage counter is reduced by one, so a run whose EndlessStageNumber reads 1 earns
        // nothing.
        int endlessNum = EndlessModeManager.I.EndlessStageNumber - 1;

        if(endlessNum <= 10)
        {
            totalExp = endlessNum * expPerEndlessHigh;
        }
        else
        {
            // Past ten stages, every stage is also paid at the low rate. With the defaults, 12
            // stages give 10*200 + 12*50 = 2600.
            totalExp += 10 * expPerEndlessHigh;
            totalExp += endlessNum * expPerEndlessLow;
        }
        
        GainExp(totalExp);
    }
    public void HandleExpDefeat(int stagesPassed, ExpBar bar)
    {
        expBar = bar;
        int expPerThis = expPerStagePassed * stagesPassed;

        if(isTutorial)
        {
            // In the tutorial a defeat always gives zero experience, although GainExp still runs
            // and shows the bar.
            expPerThis = 0;
        }

        GainExp(expPerThis);
    }

}
