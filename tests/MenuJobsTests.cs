/*
 * Checks the main menu's own work: using runes to unseal spirit paths in the Hallowed Grounds,
 * camera moves between areas, remembering the last chapter, music playlists, mixer volumes and
 * language. Several tests run two sessions on one data path. The first session writes save data
 * and is disposed, and the second starts from that data, so anything checked in the second must
 * have been saved by the first. Areas are compared by Cinemachine priority: the area shown has a
 * virtual camera at 10 and the others at 0.
 */
using DarkTonic.MasterAudio;
using I2.Loc;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The main menu's own jobs: the Hallowed Grounds, navigation, music and volume, language.</summary>
public class MenuJobsTests
{
    /// <summary>
    /// Steps from the main menu into a new Imp game of Map1. They assume the menu is already on
    /// screen.
    /// </summary>
    static readonly string[] PlayMap1 = { "click Play Button", "wait 2", "click Map1", "wait 2", "click Imp Button", "wait 1", "click Confirm Button", "wait 3" };
    /// <summary>
    /// Steps from a running level back to the main menu through the escape menu.
    /// </summary>
    static readonly string[] QuitToMenu = { "key EnterEscMenu", "wait 1", "click Quit To Menu Button", "wait 3" };
    /// <summary>
    /// Steps from the main menu to the Forest spirit's left path in the Hallowed Grounds. They end
    /// with a screen dump, so Run returns the screen text.
    /// </summary>
    static readonly string[] ForestLeftPath = { "wait 2", "click Hallowed Grounds Button", "wait 2", "hover Forest Spirit", "click Forest Spirit", "wait 1", "click Left Path", "wait 1", "screen" };

    static GameObject Find(string name) => GameObject.Find(name);
    static int Priority(string area) => Find("CM " + area + " Camera").GetComponent<CinemachineVirtualCamera>().Priority;
    /// <summary>
    /// GetFloat reads an exposed mixer parameter. A name that is not found yields NaN, which fails
    /// any equality check.
    /// </summary>
    static float Mixer(string name) => Scenes.Mixer.GetFloat(name, out float v) ? v : float.NaN;

    [Fact]
    public void AHallowedRuneUnsealsATier4PathThatOpensInALevel()
    {
        using var s = new Session();
        string spirit = s.Run(ForestLeftPath);
        Assert.Contains("Unsealer Spirit Name: SPIRITS.FOREST.TITLE", spirit);
        Assert.Contains("Chosen Path Name: Forest Tier 3 1", spirit);
        Assert.Contains("Unseal Button Text: UNSEAL", spirit);
        Assert.Contains("Left Path Unsealed Text: UNSEALED", s.Run("click Unseal Button", "wait 1", "screen"));
        // The unseal is written to the Forest spirit's saved data straight away.
        Assert.False(ES3.Load<SpiritProgData>("ForestSpiritProgData").t4LeftSealed);
        Assert.Contains("HG Rune Count: 0", s.Run("click Unsealer Back Button", "wait 1", "screen"));
        Assert.True(Find("HG Player Stats"));   // hidden while a spirit was chosen, shown again on Back
        // Every sound played on the way, in order: hovering, choosing the spirit, choosing the
        // path, unsealing.
        Assert.Equal(new[] { "HG Hover", "HG Select", "HG Upgrade Select", "HG Unseal" }, MasterAudio.PlayedSounds);

        s.Run("click Hallowed Back Button", "wait 2");
        s.Run(PlayMap1);
        // The Forest spirit is placed on the blessed centre tile so its upgrade tree can be read.
        s.Run("key PlaceBlessings", "click Hex[0,0,0]", "key SelectSpirit1", "click Hex[0,0,0]", "wait 1");
        UpgradeTier t3 = HexGrid.inst.TileAt(0, 0, 0).buildingTile.upgradeHandler.tree.upgradeTiers[2];
        Assert.False(t3.upgrades[0].nextTier.upgrades[0].isSealed);
        // Only the left tier 3 upgrade leads to an open tier 4; the middle and right ones stay
        // sealed.
        Assert.True(t3.upgrades[1].nextTier.upgrades[0].isSealed && t3.upgrades[2].nextTier.upgrades[0].isSealed);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void UnsealingNeedsARuneAnUnlockedSpiritAndASealedPath()
    {
        string data;
        using (var first = new Session())
        {
            data = first.DataPath;
            first.Run(ForestLeftPath);
            // The first unseal spends the only rune. The second, on the middle path, finds none
            // left and is refused, so its button stays.
            first.Run("click Unseal Button", "wait 1", "click Middle Path", "wait 1", "click Unseal Button", "wait 1");
            Assert.True(ES3.Load<SpiritProgData>("ForestSpiritProgData").t4MidSealed);   // no rune left
            Assert.Equal(0, ES3.Load<PlayerProgData>("myPlayerProgress").hallowedRuneCount);
            Assert.True(Find("Unseal Button").activeSelf);
            first.Run("click Left Path", "wait 1");
            Assert.Null(Find("Unseal Button"));   // an open path offers no unseal
            Assert.True(Find("Unsealed Indicator").activeSelf);
        }
        // Object.Instantiate works on a copy, so locking it leaves the spirit asset unchanged. The
        // copy is saved before the second session reads it.
        var locked = Object.Instantiate(Scenes.Spirits[1]);
        locked.isUnlocked = false;
        ES3.Save("ExplosiveSpiritProgData", locked);
        using var second = new Session(data);
        string ground = second.Run("wait 2", "click Hallowed Grounds Button", "wait 2", "hover Explosive Spirit", "click Explosive Spirit", "wait 1", "screen");
        Assert.Contains("Explosive Spirit Locked Text: LOCKED", ground);
        Assert.Contains("Hallowed Title: HALLOWED GROUNDS", ground);   // the click is ignored
        // The Hallowed camera keeps priority 10, which means the locked spirit's click did not
        // move the camera.
        Assert.Equal(10, Priority("Hallowed"));
    }

    [Fact]
    public void TheMenuMovesItsCameraAndReopensTheLastChapterThenThanksThePlayer()
    {
        string data;
        using (var first = new Session())
        {
            data = first.DataPath;
            first.Run("wait 2", "click Play Button", "wait 2");
            // Each win goes through both stages of the map, raising the player one level.
            first.Run(MenuTests.Win("Map1"));
            first.Run(MenuTests.Win("Map2"));   // chapter 2 opens at player level 3
            Assert.Empty(first.Errors);
        }
        using var s = new Session(data);
        s.Run("wait 2", "click Settings Button", "wait 2");
        Assert.Equal((0, 10), (Priority("Main"), Priority("Settings")));
        Assert.Null(Find("Main Scenery"));   // hidden once the camera has moved
        s.Run("click Settings Back Button", "wait 2");
        Assert.Equal((10, 0), (Priority("Main"), Priority("Settings")));

        // Map3 is on the chapter 2 tab. The long wait lets the level run before quitting.
        s.Run("click Play Button", "wait 2", "click Chapter 2 Tab", "wait 1", "click Map3", "wait 2", "click Imp Button", "wait 1", "click Confirm Button", "wait 25");
        s.Run(QuitToMenu);
        string menu = s.Run("screen");
        // After quitting, the Play page opens again on chapter 2, the last chapter played, instead
        // of the main menu.
        Assert.Contains("Map3 Name: MAPNAMES.Map3", menu);
        Assert.DoesNotContain("Map1 Name", menu);
        Assert.DoesNotContain("Title: MAIN MENU", menu);
        Assert.DoesNotContain("Thank You", menu);
        Assert.Equal(10, Priority("Play"));

        // After continuing the Map1 run and quitting from it, the thank-you panel is shown;
        // closing it removes it from the screen.
        s.Run("click Chapter 1 Tab", "wait 1", "click Map1", "wait 2", "click Continue Button", "wait 30");
        s.Run(QuitToMenu);
        Assert.Contains("Thank You Text: THANK YOU FOR PLAYING", s.Run("screen"));
        Assert.DoesNotContain("Thank You", s.Run("click Thank You Close Button", "screen"));
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void MenuMusicGivesWayToTheLevelsAndSavedVolumesReachTheMixer()
    {
        string data;
        using (var first = new Session())
        {
            data = first.DataPath;
            first.Run("wait 2");
            Assert.Equal("Main Menu", MasterAudio.CurrentPlaylist);
            first.Run(PlayMap1);
            // Entering a level switches to the Standard playlist, and quitting switches back to
            // the menu's.
            Assert.Equal("Standard", MasterAudio.CurrentPlaylist);
            first.Run(QuitToMenu);
            Assert.Equal("Main Menu", MasterAudio.CurrentPlaylist);

            first.Run("click Settings Button", "wait 2");
            Assert.Equal(1f, Find("Music Volume Slider").GetComponent<Slider>().value);
            Find("Music Volume Slider").GetComponent<Slider>().value = 0.1f;
            // A slider value of 0.1 reaches the mixer at once as -20 dB, in line with
            // 20·log10(0.1) = -20.
            Assert.Equal(-20f, Mixer("musicVolume"), 3);
            first.Run("click Settings Back Button", "wait 1");
            Assert.Empty(first.Errors);
        }
        using var second = new Session(data);
        second.Run("wait 1");
        // The saved music volume is on the mixer as soon as the new session starts, before the
        // settings page opens. Master stays at 0 dB because its slider was left at 1.
        Assert.Equal(-20f, Mixer("musicVolume"), 3);
        Assert.Equal(0f, Mixer("masterVolume"));
        second.Run("click Settings Button", "wait 2");
        Assert.Equal(0.1f, Find("Music Volume Slider").GetComponent<Slider>().value, 3);
    }

    [Fact]
    public void TheChosenLanguageRetranslatesTheMenu()
    {
        using var s = new Session();
        // Two in-memory sources supply the terms, and the second is tagged Français. The test
        // expects dropdown value 1 to select it.
        LocalizationManager.Sources.Add(new LanguageSourceData { terms = { ["UI.CHAPTERNUMBER"] = "Chapter {0}", ["MAPNAMES.Map1"] = "The Grove" } });
        LocalizationManager.Sources.Add(new LanguageSourceData { language = "Français", terms = { ["UI.CHAPTERNUMBER"] = "Chapitre {0}", ["MAPNAMES.Map1"] = "Le Bosquet" } });
        s.Run("wait 2", "click Settings Button", "wait 2");
        Find("Language Dropdown").GetComponent<TMP_Dropdown>().value = 1;
        string menu = s.Run("click Settings Back Button", "wait 2", "click Play Button", "wait 2", "screen");
        // The chapter header fills {0} with the chapter number, 1.
        Assert.Contains("Chapter Header Text: Chapitre 1", menu);
        Assert.Contains("Map1 Name: Le Bosquet", menu);
        Assert.Empty(s.Errors);
    }
}
