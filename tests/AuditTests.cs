using UnityEngine;
using Xunit;

/// <summary>
/// Jobs found unreachable from play/ in the audit of the game's jobs, now wired: the escape menu's
/// settings and its quit, and the fast-forward button.
/// </summary>
public class AuditTests
{
    [Fact]
    public void TheEscapeMenuOpensTheSettingsWhoseTogglesReachTheLevelAndQuitsTheGame()
    {
        using var s = new Session();
        s.Run("wait 2", "click Play Button", "wait 2", "click Map1", "wait 2", "click Imp Button", "wait 1", "click Confirm Button", "wait 3",
            "key StartWave", "wait 1.5", "key EnterEscMenu", "click Esc Settings Button", "wait 1");
        GameObject shown = EnemyCollection.enemyCollection[0].transform.Find("Health Bar/Health Bar Shown").gameObject;
        Assert.True(shown.activeSelf);
        s.Run("click Health Bars Toggle", "click Settings Back Button", "wait 1");
        Assert.False(shown.activeSelf);
        Assert.False(ES3.Load<SettingsSaveData>("settingsSaveData").showHpBars);
        // Closing the menu hides the settings opened from it.
        s.Run("click Esc Settings Button", "key EnterEscMenu", "wait 1");
        Assert.False(GameObject.Find("Settings Panel"));
        s.Run("key EnterEscMenu", "click Quit Game Button");
        Assert.True(Application.hasQuit);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void TheFastForwardButtonTogglesTheSpeedDuringAWave()
    {
        using var s = new Session();
        s.Run("wait 2", "click Play Button", "wait 2", "click Map1", "wait 2", "click Imp Button", "wait 1", "click Confirm Button", "wait 3",
            "key StartWave", "wait 0.5", "click Fast Forward Off");
        Assert.Equal(2f, Time.timeScale);
        s.Run("click Fast Forward On");
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(s.Errors);
    }
}
