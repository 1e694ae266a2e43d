/*
 * Drives the main menu through its pages and checks what it saves and reloads: locked maps and
 * modifiers, settings, daily challenges and an unfinished run. Tests that need saved state run a
 * first Session, keep its DataPath, dispose it, then open a second Session on the same path. Win
 * supplies a fixed step list that other test classes reuse to raise the player's level, and it
 * must be started from the Play page.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The main menu: chapters, levels, difficulty and modifiers, settings, daily challenges, resuming a run.</summary>
public class MenuTests
{
    static GameObject Find(string name) => GameObject.Find(name);

    /// <summary>
    /// From the Play page, wins the map's two stages through their breaches (a player level) and goes back to the page.
    /// </summary>
    internal static string[] Win(string map) => new[] { "click " + map, "wait 2", "click Imp Button", "wait 1", "click Confirm Button", "wait 3",
        "key StartWave", "wait 8", "key StartWave", "wait 1.5", "click Event Mod Card(Clone)", "wait 0.5", "click Start Wave Button",
        "wait 10.5", "click Event Mod Card(Clone)", "key StartWave", "wait 11", "click Continue To Menu Button", "wait 3" };

    [Fact]
    public void ChaptersLevelsAndDifficultyWithLockedModifiersLeadIntoTheGame()
    {
        using var s = new Session();
        string play = s.Run("wait 2", "click Play Button", "wait 2", "screen");
        Assert.Contains("Map1 Name: MAPNAMES.Map1", play);
        Assert.Contains("Map2 Lock Text: LOCKED", play);
        Assert.Contains("Shrines Locked Text: SHRINES OF SIN (LOCKED)", play);
        Assert.Contains("Chapter 2 Lock Text: LOCKED", s.Run("click Chapter 2 Tab", "wait 1", "screen"));

        s.Run("click Chapter 1 Tab", "wait 1", "click Map1", "wait 2", "click Diablo Button", "wait 1", "click Mods Tab", "wait 1",
            "click Fragile Selector", "wait 1");
        Assert.False(Find("Fragile Selector").transform.Find("Fragile Selected").gameObject.activeSelf);   // unlocked at player level 2
        // Diablo gives one life, and the locked Fragile modifier is not carried into the game.
        Assert.Contains("Lives Text: 1", s.Run("click Confirm Button", "wait 3", "screen"));
        Assert.Equal(DifficultyType.Diablo, DifficultyManager.I.selectedSettings.difficultyType);
        Assert.Empty(LevelSelector.I.difficultyModifiers);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void SettingsAreSavedOnBackAndReadOnTheNextRun()
    {
        string data;
        using (var first = new Session())
        {
            data = first.DataPath;
            // Health bars and vsync are flipped from their defaults. Damage numbers are left alone
            // so the check can show that an untouched toggle keeps its value.
            first.Run("wait 2", "click Settings Button", "wait 2", "click Health Bars Toggle", "click Vsync Toggle",
                "set Master Volume Slider 0.1", "set Quality Dropdown 2", "click Settings Back Button", "wait 2");
            // Back both saves the settings and returns to the main panel.
            Assert.True(Find("Main Panel").activeSelf);
            var saved = ES3.Load<SettingsSaveData>("settingsSaveData");
            Assert.False(saved.showHpBars);
            Assert.Equal((-20f, 2), (saved.masterVol, saved.qualityIndex));   // the mixer's decibels: 0.1 is -20 dB
            Assert.Empty(first.Errors);
        }
        using var second = new Session(data);
        // Quality index 2 is shown as High.
        Assert.Contains("Quality Dropdown Label: High", second.Run("wait 2", "click Settings Button", "wait 2", "screen"));
        Assert.False(SettingsManager.showHealthBars);
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Equal(0.1f, Find("Master Volume Slider").GetComponent<Slider>().value, 3);
        Assert.False(Find("Health Bars Toggle").GetComponent<Toggle>().isOn);
        Assert.True(Find("Damage Numbers Toggle").GetComponent<Toggle>().isOn);
        Assert.Empty(second.Errors);
    }

    [Fact]
    public void TodaysChallengeComesFromTheDatesSeedWithItsOwnSlot()
    {
        string data, shown;
        using (var first = new Session())
        {
            data = first.DataPath;
            first.Run("wait 2", "click Play Button", "wait 2");
            first.Run(Win("Map1"));   // challenges open at player level 2
            // Only the challenge lines are kept, so the two sessions' screens can be compared line
            // for line.
            shown = Challenge(first.Run("click Shrines Tab", "wait 1", "click Challenge 1", "wait 1", "screen"));
            Assert.Contains("Challenge Shrine Name: SHRINES.", shown);
            Assert.Contains("Start Challenge Button Text: START", shown);
            var items = new[] { "Challenge 1", "Challenge 2", "Challenge 3" }.Select(n => Find(n).GetComponent<ChallengeMenuItem>().myChallenge).ToList();
            // Challenge 1's seed is today's UTC date in ticks, shifted right by 10 bits and cast
            // to int. Challenge 2 uses yesterday's date, so each day gives a new seed.
            Assert.Equal((int)(DateTime.UtcNow.Date.Ticks >> 10), items[0].seed);
            Assert.Equal((int)(DateTime.UtcNow.AddDays(-1).Date.Ticks >> 10), items[1].seed);
            // Each of the three challenges keeps its own save data.
            Assert.Equal(3, items.Select(c => c.saveData).Distinct().Count());
            Assert.Contains(items[0].map, Scenes.Levels);
            Assert.Empty(first.Errors);
        }
        using var second = new Session(data);
        // Reopened from the save, today's challenge shows the same lines.
        Assert.Equal(shown, Challenge(second.Run("wait 2", "click Play Button", "wait 2", "click Shrines Tab", "wait 1", "click Challenge 1", "wait 1", "screen")));
    }

    /// <summary>
    /// Keeps the screen lines that start with "Challenge" or "Start", joined by newlines in their
    /// original order.
    /// </summary>
    static string Challenge(string screen) => string.Join("\n", screen.Split('\n').Where(l => l.StartsWith("Challenge") || l.StartsWith("Start")));

    [Fact]
    public void ARunInProgressResumesFromTheMainMenu()
    {
        string data;
        using (var first = new Session())
        {
            data = first.DataPath;
            first.Run("wait 2", "click Play Button", "wait 2", "click Map1", "wait 2", "click Baron Button", "wait 1", "click Confirm Button", "wait 3");
            // Starting a game saves a run for Map1 at once, before any wave.
            Assert.True(ES3.KeyExists("Map1SaveData"));
        }
        using var second = new Session(data);
        string menu = second.Run("wait 2", "click Play Button", "wait 2", "screen");
        Assert.Contains("Map1 Resume Icon Text: RUN IN PROGRESS", menu);
        Assert.Contains("Continue Button Text: CONTINUE", second.Run("click Map1", "wait 1", "screen"));
        // Continuing restores Baron, which gives 10 lives.
        Assert.Contains("Lives Text: 10", second.Run("click Continue Button", "wait 3", "screen"));
        Assert.Equal(DifficultyType.Baron, DifficultyManager.I.selectedSettings.difficultyType);
        Assert.Empty(second.Errors);
    }
}
