/*
 * Keeps the run score and adds to it at the end of a wave in proportion to the souls held, then
 * shows the multipliers behind that gain. SetMultipliers recomputes the difficulty multiplier,
 * stage multiplier and points per soul. It runs when an event wave ends, and at the end of the
 * frame after a new game or a loaded save. The first instance becomes the static I, and any later
 * one destroys its own object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Tracks score and provides methods for score calculation.
/// All score methods should call "textUpdater.UpdateText(score.ToString("N0"));" so that the score UI updates correctly.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    public int score;
    public float multiPerDiff;
    public List<float> stageMultipliers;

    public TextMeshProUGUI diffTmp;
    public TextMeshProUGUI stageTmp;
    public TextMeshProUGUI pointsTmp;
    public TextUpdater textUpdater;
    public TextMeshProUGUI scoreGainTmp;
    public MoveablePanel gainPanel;

    //multipliers
    float diffMulti;
    float stageMulti;
    float pointsPerSoul;

    int scorePreCheckpoint;

    public static ScoreManager I;

    private void Awake()
    {
        if(I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
    }

    void Start()
    {
        CheckpointLoader.I.onQuickRestart += HandleNewGame;
        EventWaveManager.I.onEventWaveEnd += SetMultipliers;
        I2.Loc.LocalizationManager.OnLocalizeEvent += SetTexts;
    }

    void SetScore(int i)
    {
        score = i;
        textUpdater.UpdateText(score.ToString("N0"));
    }

    /// <summary>
    /// Increment score by points per soul. This occurs at the end of the wave.
    /// </summary>
    public void IncrementScore()
    {
        // Endless mode adds nothing to the score.
        if (EndlessModeManager.I.isInEndlessMode)
            return;

        // For example, 37 souls at 1.62 points each give 59.94, which the int cast truncates to
        // 59.
        int sc = (int)(ResourceManager.I.souls.Count * pointsPerSoul);
        StartCoroutine(AnimateScoreGain(sc));
        score += sc;
        scorePreCheckpoint = score;
        textUpdater.UpdateText(score.ToString("N0"));
    }

    void SetMultipliers()
    {
        diffMulti = GetDifficultyMultiplier();
        stageMulti = GetStageMulti();
        pointsPerSoul = GetPointsPerSoul();
        SetTexts();
    }

    void SetTexts()
    {
        // Multipliers are shown as rounded percentages, so 1.3 becomes 130, and the zero-based
        // stage number is shown plus one.
        diffTmp.SetText(string.Format(I2.Loc.LocalizationManager.GetTranslation("UI.SCORING.DIFFICULTY"), System.Environment.NewLine, Mathf.RoundToInt(diffMulti * 100)));
        stageTmp.SetText(string.Format(I2.Loc.LocalizationManager.GetTranslation("UI.SCORING.STAGE"), WaveManager.I.selectedLevel.stageNumber + 1, System.Environment.NewLine, Mathf.RoundToInt(stageMulti * 100)));
        pointsTmp.SetText(string.Format(I2.Loc.LocalizationManager.GetTranslation("UI.SCORING.POINTS"), System.Environment.NewLine, pointsPerSoul.ToString("N2")));
    }

    float GetDifficultyMultiplier()
    {
        float baseDiffMulti = DifficultyManager.I.selectedSettings.scoreMultiplier; //base for this setting
        int diffModCount = DifficultyManager.I.selectedDifficultyMods.Count; // additional mods
        // For example, a base of 1.0 with multiPerDiff 0.1 and three modifiers gives 1.3.
        float bonusMulti = multiPerDiff * diffModCount;

        return baseDiffMulti + bonusMulti;
    }

    float GetStageMulti()
    {
        int stage = WaveManager.I.selectedLevel.stageNumber;

        // Stages past the end of the list reuse its last entry; with three entries, stage 5 reads
        // index 2.
        if (stage >= stageMultipliers.Count)
            return stageMultipliers[stageMultipliers.Count - 1];

        return stageMultipliers[stage];
    }

    float GetPointsPerSoul()
    {
        // The product is cut to two decimals, not rounded: 1.25 times 1.3 is 1.625, which becomes
        // 1.62.
        return (float)(System.Math.Truncate((diffMulti * stageMulti) * 100d) / 100d);
    }

    IEnumerator AnimateScoreGain(int amt)
    {
        scoreGainTmp.SetText("+" + amt.ToString("N0"));
        gainPanel.AnimateIn();
        // The gain panel stays shown for five seconds before it animates out.
        yield return new WaitForSeconds(5);
        gainPanel.AnimateOut();
    }

    public void HandleNewGame()
    {
        SetScore(0);
        StartCoroutine(DelayedSetMulti());
    }

    public void LoadScoreData(SaveData save)
    {
        SetScore(save.currentScore);
        StartCoroutine(DelayedSetMulti());
    }

    IEnumerator DelayedSetMulti()
    {
        // The multipliers are read at frame end, after this frame's changes to the selected level
        // and difficulty.
        yield return new WaitForEndOfFrame();
        SetMultipliers();
    }

    private void OnDestroy()
    {
        EventWaveManager.I.onEventWaveEnd -= SetMultipliers;
        CheckpointLoader.I.onQuickRestart -= HandleNewGame;
        I2.Loc.LocalizationManager.OnLocalizeEvent -= SetTexts;
    }
}
