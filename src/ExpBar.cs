/*
 * Animates an experience bar filling after InitializeBar has set level, current exp, exp to gain,
 * exp per level and the reward list. BeginAnimation hides the continue buttons, waits, then moves
 * a fixed amount of exp per frame into the bar, levelling up and revealing rewards as each
 * threshold is reached, and shows the buttons again once the gain is spent.
 */
using DarkTonic.MasterAudio;
using I2.Loc;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExpBar : MonoBehaviour
{
    /// <summary>
    /// Exp moved per frame; it must be positive for the gain to drain and the coroutine to finish.
    /// </summary>
    [SerializeField]
    int xpAnimatedPerFrame;
    [SerializeField]
    float animationStartDelay;

    [SerializeField]
    TMPro.TextMeshProUGUI currentLvlTmp;
    [SerializeField]
    TMPro.TextMeshProUGUI nextLvlTmp;
    [SerializeField]
    Slider slider;
    [SerializeField]
    List<LevelRewardDisplayer> rewardDisplayers;

    [SerializeField]
    GameObject continueButtons;

    int expPerLevel;
    int expToGain;
    int currentExp;
    int currentLevel;
    List<ProgReward> rewardList;
    int displayerIndex;


    public int testCLevel;
    public int testCExp;
    public int testExpToGain;
    public int testExpPerLevel;
    public List<ProgReward> testRewards;
    public void InitializeTest()
    {
        InitializeBar(testCLevel, testCExp, testExpToGain, testExpPerLevel, testRewards);
    }
    public void TestAnimation()
    {
        BeginAnimation();
    }

    public void InitializeBar(int _currentLevel, int _currentExp, int _expToGain, int _expPerLevel, List<ProgReward> _rewardList)
    {
        expPerLevel = _expPerLevel;
        currentExp = _currentExp;
        expToGain = _expToGain;
        currentLevel = _currentLevel;
        rewardList = _rewardList;
        SetSlider();
        SetLevels();

        for (int i = 0; i < rewardDisplayers.Count; i++)
        {
            rewardDisplayers[i].ResetDisplayer();
        }
    }

    public void BeginAnimation()
    {
        StartCoroutine(AnimateExpGain());
    }

    IEnumerator AnimateExpGain()
    {
        continueButtons.SetActive(false);

        yield return new WaitForSeconds(animationStartDelay);

        // Reset so that rewards revealed by this animation fill displayers starting from the first
        // one.
        displayerIndex = 0;
        MasterAudio.PlaySound("Exp Gain Loop");
        while (expToGain > 0)
        {
            // Moves at most what is left: with 25 per frame and 10 remaining, the last step moves
            // 10.
            int amount = Mathf.Clamp(xpAnimatedPerFrame, 0, expToGain);
            expToGain -= amount;
            currentExp += amount;

            // Levelling keeps the overflow: 90 + 25 with 100 per level gives a level up and leaves
            // 15 exp.
            if (currentExp >= expPerLevel)
            {
                LevelUp();
            }

            SetSlider();
            yield return null;
        }
        MasterAudio.StopAllOfSound("Exp Gain Loop");

        continueButtons.SetActive(true);
    }

    void LevelUp()
    {
        currentLevel++;
        SetLevels();
        currentExp -= expPerLevel;
        EnableRewards(currentLevel);
        MasterAudio.PlaySound("Player Level Up");
    }

    void EnableRewards(int level)
    {
        for (int i = 0; i < rewardList.Count; i++)
        {
            // Every reward unlocked at the new level takes the next free displayer in order.
            if (rewardList[i].levelUnlockedAt == level)
            {
                rewardDisplayers[displayerIndex].ShowReward(rewardList[i]);
                displayerIndex++;
            }
        }
    }

    void SetLevels()
    {
        currentLvlTmp.SetText(currentLevel.ToString());
        nextLvlTmp.SetText((currentLevel + 1).ToString());
    }

    void SetSlider()
    {
        slider.value = (float)currentExp / (float)expPerLevel;
    }

    /// <summary>
    /// Stops the looping sound if the object is disabled before the coroutine reaches its own stop
    /// call.
    /// </summary>
    private void OnDisable()
    {
        MasterAudio.StopAllOfSound("Exp Gain Loop");
    }
}
