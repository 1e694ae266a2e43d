using System.IO;
using System.Linq;
using HeathenEngineering.SteamworksIntegration;
using UnityEngine;
using Xunit;

/// <summary>Progress in the save file: levels and rewards, unlocks, achievements, backup recovery and one-off migrations.</summary>
public class SaveTests
{
    static bool Achieved(string name) => Resources.Load<AchievementObject>(name + " Achievement").IsAchieved;

    [Fact]
    public void VictoriesLevelUpUnlockOnTheirLevelAndGrantEachRewardOnce()
    {
        string data;
        using (var first = new Session())
        {
            data = first.DataPath;
            first.Run("wait 2", "click Play Button", "wait 2");
            first.Run(MenuTests.Win("Map1"));
            Assert.Contains("Exp Gain Loop", DarkTonic.MasterAudio.MasterAudio.PlayedSounds);
            Assert.DoesNotContain("Exp Gain Loop", DarkTonic.MasterAudio.MasterAudio.PlayingSounds);   // the bar stops its loop
            Assert.Equal(2, ES3.Load<PlayerProgData>("myPlayerProgress").currentLevel);
            Assert.True(ES3.Load<SpiritProgData>("GatlingSpiritProgData").isUnlocked);
            Assert.False(ES3.KeyExists("Chapter2ProgData"));   // chapter 2 opens at level 3
            first.Run(MenuTests.Win("Map2"));
            first.Run("click Chapter 2 Tab", "wait 1");
            first.Run(MenuTests.Win("Map3"));
            Assert.Empty(first.Errors);
        }
        using var second = new Session(data);
        string screen = second.Run("wait 2", "screen");
        Assert.Contains("Hallowed Rune Count: 2", screen);   // level 1 and level 4 runes, not granted again
        Assert.Equal(4, ES3.Load<PlayerProgData>("myPlayerProgress").currentLevel);
        string chapter2 = second.Run("click Play Button", "wait 2", "click Chapter 2 Tab", "wait 1", "screen");
        Assert.DoesNotContain("Chapter 2 Lock Text", chapter2);
        Assert.DoesNotContain("Map3 Lock Text", chapter2);
        Assert.True(Achieved("Level 2") && Achieved("Gatling Unlocked"));
        Assert.False(Achieved("Level 5") || Achieved("Any Unseal") || Achieved("Chapter 1 Complete"));
        // A new run of Map3 levels the player to 5, which unlocks the Curse: its reward is named as the spirit.
        second.Run("click Map3", "wait 1", "click New Game Button");
        Assert.Contains("Reward 1 Text: Curse\n", second.Run(MenuTests.Win("Map3").Skip(1).SkipLast(2).Append("screen").ToArray()));
        Assert.Empty(second.Errors);
    }

    [Fact]
    public void ACorruptSaveIsReplacedByTheBackup()
    {
        string data;
        using (var first = new Session())
        {
            data = first.DataPath;
            first.Run("wait 2", "click Play Button", "wait 2");
            first.Run(MenuTests.Win("Map1"));
        }
        using (var second = new Session(data))
            second.Run("wait 2");   // the backup now holds level 2
        string file = Path.Combine(data, "SaveFile.es3");
        File.WriteAllText(file, File.ReadAllText(file).Substring(0, 2000));   // the settings, first in the file, stay whole
        SettingsManager.settingsData = null;   // as in a new run of the program
        using var third = new Session(data);
        Assert.Contains("Title: MAIN MENU", third.Run("wait 2", "screen"));
        Assert.NotEmpty(third.Errors);   // the persistent objects read the corrupt file at boot
        Assert.Equal(2, ES3.Load<PlayerProgData>("myPlayerProgress").currentLevel);
        int errors = third.Errors.Count;
        Assert.Contains("Title: MAIN MENU", third.Run("click Settings Button", "wait 2", "click Health Bars Toggle", "click Settings Back Button", "wait 2", "screen"));
        Assert.False(ES3.Load<SettingsSaveData>("settingsSaveData").showHpBars);
        Assert.Equal(errors, third.Errors.Count);
    }

    [Fact]
    public void OneOffMigrationsPatchOldSavesOnce()
    {
        string data;
        using (var first = new Session())
        {
            data = first.DataPath;
            first.Run("wait 2");
        }
        // A save from before the updates: a map with 10 chaos orbs, another with one modifier and one since taken out, the old dojo run.
        var map1 = ES3.Load<MapProgData>("Map1ProgData");
        map1.impCompleted = map1.marauderCompleted = map1.baronCompleted = map1.diabloCompleted = true;
        for (int i = 0; i < 6; i++)
            map1.diabloModCompletion[i] = true;
        ES3.Save("Map1ProgData", map1);
        var tutorial = ES3.Load<MapProgData>("TutorialProgData");
        tutorial.diabloModCompletion[2] = true;
        tutorial.diabloModCompletion.Add(true);
        ES3.Save("TutorialProgData", tutorial);
        ES3.Save("Map13SaveData", 1);
        ES3.DeleteKey("anarchyHasPatched");
        ES3.DeleteKey("125DojoFixed");

        using (var second = new Session(data))
        {
            second.Run("wait 2");
            map1 = ES3.Load<MapProgData>("Map1ProgData");
            Assert.Equal(5, map1.anarchyLevel);
            Assert.False(map1.diabloModCompletion[5]);
            Assert.Equal(1, ES3.Load<MapProgData>("TutorialProgData").anarchyLevel);
            Assert.False(ES3.KeyExists("Map13SaveData"));
            Assert.True(Achieved("Diablo Difficulty") && Achieved("Diablo Mod") && Achieved("1 Orbs"));
            Assert.False(Achieved("Anarchy Any") || Achieved("10 Orbs"));
            Assert.Empty(second.Errors);
        }
        ES3.Save("Map13SaveData", 1);
        using var third = new Session(data);
        third.Run("wait 2");
        Assert.True(ES3.KeyExists("Map13SaveData"));
        Assert.Equal(5, ES3.Load<MapProgData>("Map1ProgData").anarchyLevel);
    }
}
