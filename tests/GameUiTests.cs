/*
 * Plays the tutorial or a level through a scripted session and checks what the player sees, both
 * in the screen dump that Run returns and in live game objects. Level clicks from the main menu
 * into Map1 with the Imp, running any extra menu lines such as settings changes first. Tutorial
 * opens the tutorial, and FirstEnemy starts a wave and returns its first enemy. Camera tests move
 * the virtual mouse and press input actions directly. Tooltip, health-bar and confirmation tests
 * look for the labelled texts, such as TUTORIAL.WELCOME, in the dump. Each test ends by asserting
 * that the session recorded no errors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The tutorial's steps, the in-game camera (zoom and drag), damage numbers, enemy health bars,
/// tooltips and the confirmation window, in a level started from the main menu.
/// </summary>
public class GameUiTests
{
    /// <summary>Main menu (after the given lines, e.g. settings) → Play → Map1 → Imp → Confirm.</summary>
    static Session Level(params string[] menu)
    {
        var s = new Session();
        s.Run("wait 2");
        // The extra lines run after the first wait and before Play, so settings changed here are
        // in force when the level loads.
        s.Run(menu);
        s.Run("click Play Button", "wait 2", "click Map1", "wait 2", "click Imp Button", "wait 1", "click Confirm Button", "wait 3");
        return s;
    }

    static Session Tutorial()
    {
        var s = new Session();
        s.Run("wait 2", "click Play Button", "wait 2", "click Tutorial", "wait 4");
        return s;
    }

    static Enemy FirstEnemy(Session s)
    {
        s.Run("key StartWave", "wait 1.5");
        // Takes index 0 after 1.5 seconds of the first wave, so at least one enemy must have
        // spawned by then, or the lookup throws.
        return EnemyCollection.enemyCollection[0];
    }

    [Fact]
    public void TheTutorialLeadsFromWelcomeThroughBlessPlaceWaveAndBreachToVictoryThenMap1()
    {
        using var s = Tutorial();
        string screen = s.Run("screen");
        // The welcome step shows one blessing and none of the wave, bless or checkpoint buttons;
        // each is revealed by a later step.
        Assert.Contains("Tutorial Text: TUTORIAL.WELCOME", screen);
        Assert.Contains("Blessings Text: 1", screen);
        Assert.DoesNotContain("Start Wave Button Text", screen);
        Assert.DoesNotContain("Bless Button Text", screen);
        Assert.DoesNotContain("Checkpoint Button Text", screen);

        screen = s.Run("click Tutorial Next Button", "wait 1", "screen");
        Assert.Contains("Tutorial Text: TUTORIAL.BLESS", screen);
        Assert.Contains("Bless Button Text: BLESS", screen);
        // The bless step is the first to show the arrow and the Bless button.
        Assert.True(GameObject.Find("Tutorial Arrow").activeSelf);

        screen = s.Run("key PlaceBlessings", "click Hex[0,0,0]", "wait 1", "screen");
        Assert.Contains("Tutorial Text: TUTORIAL.PLACESPIRIT", screen);
        // Only the Forest spirit is offered, at 50. Explosive appears later in Map1 at 75.
        Assert.Contains("Forest Cost: 50", screen);
        Assert.DoesNotContain("Explosive Cost", screen);

        screen = s.Run("key SelectSpirit1", "click Hex[0,0,0]", "wait 1", "screen");
        Assert.Contains("Tutorial Text: TUTORIAL.STARTWAVE", screen);
        Assert.Contains("Start Wave Button Text: START WAVE", screen);

        // Starting the wave hides the tutorial text. After 8 seconds the breach step appears, and
        // picking the event mod card closes it.
        screen = s.Run("key StartWave", "wait 1", "screen");
        Assert.DoesNotContain("Tutorial Text", screen);
        screen = s.Run("wait 8", "screen");
        Assert.Contains("Tutorial Text: TUTORIAL.BREACH", screen);
        Assert.DoesNotContain("Tutorial Text", s.Run("click Event Mod Card(Clone)", "wait 1", "screen"));

        // The second wave, given 10 seconds, completes the tutorial with 500 experience. Continue
        // then opens Map1 at stage 1 of 2, with the tutorial flag cleared.
        screen = s.Run("key StartWave", "wait 10", "screen");
        Assert.Contains("Tutorial Complete Text: TUTORIAL COMPLETE", screen);
        Assert.Equal(500, ProgressionManager.I.expHandler.expForThisTutorial);
        screen = s.Run("click Tutorial Continue Button", "wait 4", "screen");
        Assert.Contains("Stage Text: 1/2", screen);
        Assert.Contains("Explosive Cost: 75", screen);
        Assert.False(TutorialDirector.I.isTutorial);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void ATutorialStepEndsOnlyOnItsOwnTrigger()
    {
        using var s = Tutorial();
        // The welcome waits for its button: blessing mode does not end it.
        Assert.Contains("TUTORIAL.WELCOME", s.Run("key PlaceBlessings", "wait 1", "screen"));
        s.Run("key ResetMode", "click Tutorial Next Button", "wait 1");
        // GameObject.Find gives null once the button is no longer active, and Unity's
        // Object-to-bool conversion turns that null into false.
        Assert.False(GameObject.Find("Tutorial Next Button"));
        // Only the centre may be blessed: a click elsewhere neither blesses nor ends the step.
        string screen = s.Run("key PlaceBlessings", "click Hex[1,0,-1]", "wait 1", "screen");
        // The refused tile stays unblessed and the bless text remains. Only the later click on the
        // centre moves the tutorial on to PLACESPIRIT.
        Assert.False(HexGrid.inst.TileAt(1, 0, -1).isBlessed);
        Assert.Contains("Tutorial Text: TUTORIAL.BLESS", screen);
        Assert.Contains("TUTORIAL.PLACESPIRIT", s.Run("click Hex[0,0,0]", "wait 1", "screen"));
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void TheSkipStepsInOrderOfferASkipThatWinsTheTutorialAndAWrongStepStartsThemOver()
    {
        using var s = Tutorial();
        // Fire, Lightning, Wind is the sequence that opens the skip prompt; the final wait lets
        // the prompt appear before the screen is read.
        string[] steps = { "click Fire Element Button", "click Lightning Element Button", "click Wind Element Button", "wait 1" };
        // Wind is a wrong second step: the Lightning and Wind after it do not finish the sequence.
        Assert.DoesNotContain("Skip Tutorial Text", s.Run("click Fire Element Button", "click Wind Element Button", "click Lightning Element Button",
            "click Wind Element Button", "wait 1", "screen"));
        // After the failed attempt, a clean run of the sequence still opens the prompt, and Cancel
        // closes it without skipping.
        s.Run(steps);
        Assert.Contains("Skip Tutorial Text: SKIP THE TUTORIAL?", s.Run("screen"));
        Assert.DoesNotContain("Skip Tutorial Text", s.Run("click Cancel Skip Button", "wait 1", "screen"));
        // Skipped while the last wave runs: that wave, ending later, wins the tutorial no second time.
        s.Run("click Tutorial Next Button", "wait 1", "key PlaceBlessings", "click Hex[0,0,0]", "wait 1", "key SelectSpirit1", "click Hex[0,0,0]", "wait 1",
            "key StartWave", "wait 8", "click Event Mod Card(Clone)", "wait 1", "key StartWave", "wait 3");
        // The skip is taken while the last wave runs. Twenty seconds later the saved experience
        // equals a single tutorial award of 500, so the wave ending afterwards adds no second 500.
        s.Run(steps);
        Assert.Contains("Tutorial Complete Text: TUTORIAL COMPLETE", s.Run("click Skip Tutorial Button", "wait 2", "screen"));
        s.Run("wait 20");
        Assert.Equal(500, ES3.Load<PlayerProgData>("myPlayerProgress").currentExp);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void ZoomingInLetsTheCameraBeDraggedAndZoomingOutReturnsIt()
    {
        using var s = Level();
        var cam = Object.FindObjectOfType<CameraController>();
        Vector3 start = cam.transform.position;
        // One zoom press moves the camera child down to 15 (to one decimal); three presses in the
        // next test stop at 10.
        s.Run("key ZoomCamera", "wait 2");
        Assert.True(cam.isZoomed);
        Assert.Equal(15f, cam.cameraTransform.localPosition.y, 1);

        // Hex[0,0,0] is grabbed and dragged to where Hex[1,0,-1] was: it stays under the still pointer.
        s.Run("hover Hex[0,0,0]", "press MoveCamera", "hover Hex[1,0,-1]", "wait 0.5", "release MoveCamera", "wait 0.5");
        // The tile's screen x must match the pointer's x to a whole pixel, which is rounding at
        // precision 0.
        Vector3 pointer = UnityEngine.InputSystem.Mouse.current.position.value;
        Assert.Equal(pointer.x, Camera.main.WorldToScreenPoint(HexGrid.inst.TileAt(0, 0, 0).transform.position).x, 0);

        // Pressed with -1 on the action itself, the opposite direction to the key command used to
        // zoom in.
        InputManager.inputActions.CameraMovement.ZoomCamera.Press(-1f);
        InputManager.inputActions.CameraMovement.ZoomCamera.Release();
        s.Run("wait 4");
        Assert.False(cam.isZoomed);
        // Zooming out sets the rig back to its starting x, to one decimal, undoing the drag.
        Assert.Equal(start.x, cam.transform.position.x, 1);
        Assert.Empty(s.Errors);
    }

    /// <summary>Holds the drag action while the pointer moves right by the given pixels.</summary>
    static void Drag(Session s, float pixels)
    {
        var mouse = UnityEngine.InputSystem.Mouse.current.position;
        // Centring the pointer first makes every drag start from the same screen point.
        mouse.value = new Vector2(Screen.width / 2f, Screen.height / 2f);
        InputManager.inputActions.CameraMovement.MoveCamera.Press();
        // The pointer moves only after the action is pressed, so the drag sees the motion while
        // held. The waits give the controller frames to react, before and after the release.
        mouse.value += new Vector2(pixels, 0f);
        s.Run("wait 0.5");
        InputManager.inputActions.CameraMovement.MoveCamera.Release();
        s.Run("wait 0.5");
    }

    [Fact]
    public void TheCameraDragsOnlyWhenZoomedZoomsWithinItsLimitsAndNotWhilePaused()
    {
        using var s = Level();
        var cam = Object.FindObjectOfType<CameraController>();
        Vector3 start = cam.transform.position;
        Drag(s, 108f);
        // Compared exactly through Vector3.Equals: unzoomed, a drag must leave the rig exactly
        // where it was.
        Assert.Equal(start, cam.transform.position);

        s.Run("key ZoomCamera", "key ZoomCamera", "key ZoomCamera", "wait 3");
        Assert.Equal(10f, cam.cameraTransform.localPosition.y, 1);
        // The rig stops at 45 less 20 times the screen's aspect ratio. On a 1920 by 1080 screen,
        // 20 × 1920/1080 ≈ 35.56, so the camera ends about 9.44 left of its start.
        Drag(s, 2000f);   // far past the zoomed bounds (x -45..45): held at their edge
        Assert.Equal(start.x - (45f - 20f * Screen.width / Screen.height), cam.transform.position.x, 1);

        s.Run("key EnterEscMenu", "wait 1");
        // Time is stopped by the pause menu, and a zoom-out pressed then leaves the height at 10
        // even after 3 seconds.
        Assert.Equal(0f, Time.timeScale);
        InputManager.inputActions.CameraMovement.ZoomCamera.Press(-1f);
        InputManager.inputActions.CameraMovement.ZoomCamera.Release();
        s.Run("wait 3");
        Assert.Equal(10f, cam.cameraTransform.localPosition.y, 1);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void AHitEnemyShowsItsDamageAndAHealthBarThatFollowsItsHealth()
    {
        using var s = Level();
        Enemy enemy = FirstEnemy(s);
        // The bar body is looked up by its path under the enemy and must be visible before any
        // damage.
        GameObject body = enemy.transform.Find("Health Bar/Health Bar Shown/Health Bar Body").gameObject;
        Assert.True(body.activeInHierarchy);
        enemy.health.DamageBy(5, 0);
        DmgPopup popup = enemy.GetComponent<DmgPopupManager>().standardList.popups[0];
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal("5", popup.dmgTmp.text);
        // The fill's x scale drops to 0.75 at once, with no wait after the hit.
        Assert.Equal(0.75f, body.transform.Find("Health Bar Fills/Health Fill").localScale.x);
        s.Run("wait 1.1");
        Assert.False(popup.gameObject.activeSelf);   // the popup's clip ends in DisablePopup

        // With 3 armour, a hit of 10 shows 7 (10 − 3). It shows in the armour popup list rather
        // than the standard one.
        enemy.armorHandler.armor = 3;
        enemy.health.DamageBy(10, 0);
        Assert.Equal("7", enemy.GetComponent<DmgPopupManager>().armorList.popups[0].dmgTmp.text);
        enemy.health.DamageBy(100, 0);
        // A hit of 100 kills the enemy, and the bar body is turned off.
        Assert.False(body.activeSelf);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void DamageNumbersAndHealthBarsStayHiddenWhenTheSettingsTurnThemOff()
    {
        // Both toggles are clicked in the settings before Play, through Level's menu lines.
        using var s = Level("click Settings Button", "wait 2", "click Damage Numbers Toggle", "click Health Bars Toggle", "click Settings Back Button", "wait 2");
        Assert.False(SettingsManager.settingsData.showDmgNumbers);
        Enemy enemy = FirstEnemy(s);
        enemy.health.DamageBy(5, 0);
        // The popup still exists for the hit but stays inactive while damage numbers are off.
        Assert.False(enemy.GetComponent<DmgPopupManager>().standardList.popups[0].gameObject.activeSelf);
        GameObject shown = enemy.transform.Find("Health Bar/Health Bar Shown").gameObject;
        Assert.False(shown.activeSelf);
        // Turning bars back on through the settings manager shows the existing bar at once,
        // without a wait.
        CanvasPanelManager.I.settingsManager.SetShowHealthBars(true);
        Assert.True(shown.activeSelf);
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void HoveringShowsTooltipsAndAMessageTooltipHidesAfterItsTime()
    {
        using var s = Level();
        Assert.Contains("Lives Tooltip Text: UI.TOOLTIPS.LIVES", s.Run("hover Lives", "wait 1", "screen"));
        // Hovering the souls display hides the lives tooltip.
        Assert.DoesNotContain("Lives Tooltip Text", s.Run("hover Souls", "wait 1", "screen"));

        // This tile shows both the ground and the flying spawn labels; hovering the centre hides
        // them.
        string screen = s.Run("hover Hex[-2,2,0]", "wait 0.5", "screen");
        Assert.Contains("Spawn Runners Text: GROUND ENEMIES", screen);
        Assert.Contains("Spawn Fliers Text: FLYING ENEMIES", screen);
        Assert.DoesNotContain("Spawn Runners", s.Run("hover Hex[0,0,0]", "wait 0.5", "screen"));

        // Three blessings: the fourth tile is refused with a message that hides after 5 seconds.
        screen = s.Run("key PlaceBlessings", "click Hex[0,0,0]", "click Hex[1,0,-1]", "click Hex[0,1,-1]", "click Hex[-1,1,0]", "wait 1", "screen");
        Assert.Contains("Bottom Tooltip Text: UI.TOOLTIPS.NOTENOUGHBLESSINGS", screen);
        // The message is still up after the first second and gone after five more.
        Assert.DoesNotContain("NOTENOUGHBLESSINGS", s.Run("wait 5", "screen"));
        Assert.Empty(s.Errors);
    }

    [Fact]
    public void UnblessingADivineTileAsksFirstAndCancelKeepsIt()
    {
        using var s = new Session();
        s.Run("wait 2");
        var prog = ES3.Load<PlayerProgData>("myPlayerProgress");
        // Saved before Play, so the menus below open with player level 6.
        prog.currentLevel = 6;
        ES3.Save("myPlayerProgress", prog);
        s.Run("click Play Button", "wait 2", "click Map1", "wait 2", "click Diablo Button", "wait 1", "click Mods Tab", "wait 1",
            "click Divine Presence Selector", "click Confirm Button", "wait 3");
        // Divine Presence turns the blessed tiles divine as the wave starts; blessings are removed between waves.
        s.Run("key PlaceBlessings", "click Hex[0,0,0]", "click Hex[1,0,-1]", "key StartWave", "wait 1.5");
        // Copied with ToList first, so enemies leaving the collection as they die do not change
        // the list being looped over.
        foreach (Enemy enemy in EnemyCollection.enemyCollection.ToList())
            enemy.health.DamageBy(1000, 0);
        s.Run("wait 1");
        // After the wave is cleared, both tiles blessed before it carry divine blessings.
        HexTile centre = HexGrid.inst.TileAt(0, 0, 0), next = HexGrid.inst.TileAt(1, 0, -1);
        Assert.True(centre.blessingIsDivine && next.blessingIsDivine);

        // Removing a divine blessing opens the confirmation window instead of removing it at once.
        string screen = s.Run("key RemoveBlessings", "click Hex[0,0,0]", "wait 0.5", "screen");
        Assert.Contains("Confirmation Text: UI.DIVINEBLESSINGREMOVEPANEL.QUESTION", screen);
        Assert.Contains("Confirmation Confirm Button Text: UI.DIVINEBLESSINGREMOVEPANEL.REMOVEBUTTON", screen);
        // Cancel keeps the centre blessed and closes the window.
        s.Run("click Confirmation Cancel Button", "wait 1");
        Assert.True(centre.isBlessed);
        Assert.DoesNotContain("Confirmation Text", s.Run("screen"));

        // The second attempt is confirmed, and only then is the centre's blessing gone.
        s.Run("click Hex[0,0,0]", "wait 0.5", "click Confirmation Confirm Button", "wait 1");
        Assert.False(centre.isBlessed);
        // Once one divine blessing is removed, the next goes without asking.
        s.Run("click Hex[1,0,-1]", "wait 0.5");
        Assert.False(next.isBlessed);
        Assert.DoesNotContain("Confirmation Text", s.Run("screen"));
        Assert.Empty(s.Errors);
    }
}
