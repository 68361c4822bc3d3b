/*
 * Covers the title menu, the SelectionController car picker, the first run's SDK reporting and the
 * menu's visual effects. Each test opens a scene by name with Open and drives it through Play. The
 * music and sound prefs store 0 for on and 1 for off, which several tests check after button
 * clicks. The MenuSound play count tallies accepted inputs, so a tap that a popup blocks shows up
 * as a missing click. Scene changes are checked through Application.loadedLevelName, some only
 * after a fixed number of frames for a fade.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : GameTest
{
    /// <summary>
    /// Counts MenuSound plays. Each accepted tap or menu button adds one, so a blocked input leaves
    /// the count unchanged.
    /// </summary>
    static int Clicks => Get<AudioSource>("MenuSound").plays;

    [Fact]
    public void TitleStartPlaysMusicTurnsSoundOnAndLightsTheSavedCarsTrail()
    {
        // Both prefs start at 1, and opening the menu writes 0 to them while the music plays, so 0
        // means on.
        PlayerPrefs.SetInt("Ismusic", 1);
        PlayerPrefs.SetInt("IsSound", 1);
        // Saved car 3 picks which trail particle is active; the others stay hidden.
        PlayerPrefs.SetInt("CarSelect", 3);
        Open("Menu1");
        Assert.True(Get<AudioSource>("GameSound").isPlaying);
        Assert.Equal(0, Pref("Ismusic"));
        Assert.Equal(0, Pref("IsSound"));
        Assert.True(Shown("trailParticle3"));
        Assert.False(Shown("trailParticle0"));
    }

    [Fact]
    public void TapsClickThenBringInTheTitleThenThePlayButton()
    {
        Open("Menu1");
        // The first tap clicks and starts moving Player up and gameName down. After 30 frames both
        // are only partway there, so the checks use inequalities.
        Play("tap", "frames 30");
        Assert.Equal(1, Clicks);
        Assert.True(Find("Player").transform.position.y > 0);
        Assert.True(Find("gameName").transform.position.y < 50);
        // The second tap with 80 frames sets play to (100,100,100) and raises IsAnimate on the
        // settings and credits animators.
        Play("tap", "frames 80");
        Assert.Equal(2, Clicks);
        Assert.Equal(new Vector3(100, 100, 100), Find("play").transform.position);
        Assert.Equal(true, Get<Animator>("SettingCanvas").values["IsAnimate"]);
        Assert.Equal(true, Get<Animator>("soundCredit").values["IsAnimate"]);
        // The third tap brings gameName to rest at (0,50,0) after 75 frames.
        Play("tap", "frames 75");
        Assert.Equal(3, Clicks);
        Assert.Equal(new Vector3(0, 50, 0), Find("gameName").transform.position);
    }

    [Fact]
    public void TheSettingsMenuOpensAndClosesInTurnAndBlocksTapsWhileOpen()
    {
        Open("Menu1");
        // With the settings menu open, the tap below adds no click and leaves Player at the
        // origin, so only the onSetting click makes the count 1.
        Play("click Main onSetting", "frames 15");
        Assert.Equal(Vector3.one, Scale("SettingMenu"));
        Play("tap", "frames 15");
        Assert.Equal(1, Clicks);
        Assert.Equal(Vector3.zero, Find("Player").transform.position);
        Play("click Main onSetting", "frames 15");
        // Closing collapses only the x scale. The count then goes from 1 to 3: the closing click
        // plus a tap that is no longer blocked.
        Assert.Equal(new Vector3(0, 1, 1), Scale("SettingMenu"));
        Play("tap");
        Assert.Equal(3, Clicks);
    }

    [Fact]
    public void MusicAndSoundSwitchOffAndOnAgain()
    {
        Open("Menu1");
        // Each toggle flips its pref between 0 and 1 and swaps the sprite's trailing digit. For
        // music it also stops or restarts GameSound.
        Play("click Main onMusic");
        Assert.False(Get<AudioSource>("GameSound").isPlaying);
        Assert.Equal("musicText1", Get<Image>("Music").sprite.name);
        Assert.Equal(1, Pref("Ismusic"));
        Play("click Main onMusic");
        Assert.True(Get<AudioSource>("GameSound").isPlaying);
        Assert.Equal("musicText0", Get<Image>("Music").sprite.name);
        Assert.Equal(0, Pref("Ismusic"));
        Play("click Main onSound");
        Assert.Equal("SoundText1", Get<Image>("Sound").sprite.name);
        Assert.Equal(1, Pref("IsSound"));
        Play("click Main onSound");
        Assert.Equal("SoundText0", Get<Image>("Sound").sprite.name);
        Assert.Equal(0, Pref("IsSound"));
        // The four button presses account for the four clicks.
        Assert.Equal(4, Clicks);
    }

    [Fact]
    public void TheExitPromptOpensBlocksTapsClosesAndQuits()
    {
        Open("Menu1");
        // The tap sent as the exit prompt opens adds no click, so the count stays at 1.
        Play("click Main onExit", "tap", "frames 15");
        Assert.Equal(new Vector3(0.2795885f, 0.2795885f, 0.2795885f), Scale("ExitCan"));
        Assert.Equal(1, Clicks);
        Play("click Main onNo", "frames 15");
        Assert.Equal(Vector3.zero, Scale("ExitCan"));
        // Declining closes the prompt without quitting; only onYes sets Engine.quit.
        Assert.False(Engine.quit);
        Play("click Main onYes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TheCreditsHidePlayAndSettingsUntilClosed()
    {
        Open("Menu1");
        // The credits panel hides both the play button and the settings canvas until onCross
        // restores them.
        Play("click Main onSoundCredit", "frames 30");
        Assert.Equal(Vector3.one, Scale("soundCreditPanel"));
        Assert.False(Shown("play"));
        Assert.False(Shown("SettingCanvas"));
        Play("click Main onCross", "frames 30");
        Assert.Equal(Vector3.zero, Scale("soundCreditPanel"));
        Assert.True(Shown("play"));
        Assert.True(Shown("SettingCanvas"));
    }

    [Fact]
    public void PlayFadesIntoCarSelectionAndHelpOpensTheTutorial()
    {
        Open("Menu1");
        // After 9 frames the fade is running but the scene has not changed. 3 more frames load
        // CarSelection, 12 in all.
        Play("click Main onPlay", "frames 9");
        Assert.Equal("Menu1", Application.loadedLevelName);
        Assert.Equal(true, Get<Animator>("Transition").values["IsFade"]);
        Play("frames 3");
        Assert.Equal("CarSelection", Application.loadedLevelName);
        Open("Menu1");
        // Help loads at once, with no fade or frames step.
        Play("click Main onHelp");
        Assert.Equal("Help", Application.loadedLevelName);
    }

    [Fact]
    public void CarSelectionWrapsRoundAndShowsLockedCarsWithTheirPrice()
    {
        // A best score of 2500 decides which cars are locked, and the saved CarSelect 4 is reset
        // to 0 when the scene opens.
        PlayerPrefs.SetInt("Best", 2500);
        PlayerPrefs.SetInt("CarSelect", 4);
        Open("CarSelection");
        Assert.Equal(0, Pref("CarSelect"));
        Assert.True(Get<AudioSource>("GameSound").isPlaying);
        // Left from car 0 wraps to car 4, the last one, which is locked and shows its 4000 price
        // in place of PLAY.
        Play("click SelectionController onLeft");
        Assert.Equal("Cars4", Get<Image>("Car").sprite.name);
        Assert.Equal("Hower4", Get<Image>("CarHower").sprite.name);
        Assert.True(Shown("Lock") && Shown("scoretag"));
        Assert.Equal("4000", TextOf("PlayBUtton"));
        Play("click SelectionController onRight");
        Assert.Equal("Cars0", Get<Image>("Car").sprite.name);
        Assert.False(Shown("Lock") || Shown("scoretag"));
        Assert.Equal("PLAY", TextOf("PlayBUtton"));
        // Car 2 is unlocked at 2500, so PLAY shows and the hover image falls back to Hower0.
        Play("click SelectionController onRight", "click SelectionController onRight");
        Assert.Equal("Cars2", Get<Image>("Car").sprite.name);
        Assert.Equal("Hower0", Get<Image>("CarHower").sprite.name);
        Assert.Equal("PLAY", TextOf("PlayBUtton"));
        // Three more steps right pass cars 3 and 4 and wrap to car 0, so five cars cycle.
        Play("click SelectionController onRight", "click SelectionController onRight", "click SelectionController onRight");
        Assert.Equal("Cars0", Get<Image>("Car").sprite.name);
        // Back returns to Menu1 after 12 frames.
        Play("click SelectionController onBack", "frames 12");
        Assert.Equal("Menu1", Application.loadedLevelName);
    }

    [Fact]
    public void PlayOnAnUnlockedCarSavesItAndOpensFirstButALockedCarDoesNothing()
    {
        PlayerPrefs.SetInt("Best", 1000);
        Open("CarSelection");
        // At a best of 1000, car 2 is locked: OnPlay keeps the scene, leaves CarSelect at 0 and
        // shows no transition.
        Play("click SelectionController onRight", "click SelectionController onRight", "click SelectionController OnPlay", "frames 15");
        Assert.Equal("CarSelection", Application.loadedLevelName);
        Assert.Equal(0, Pref("CarSelect"));
        Assert.False(Shown("Transition"));
        // Car 1 is open at 1000, so OnPlay saves 1 and starts the transition. The First scene
        // loads 12 frames later.
        Play("click SelectionController onLeft", "click SelectionController OnPlay", "frames 9");
        Assert.Equal(1, Pref("CarSelect"));
        Assert.True(Shown("Transition"));
        Play("frames 3");
        Assert.Equal("First", Application.loadedLevelName);
    }

    [Fact]
    public void ARunFromTheTitleHasTheChosenCarAndReportsToTheAdSdk()
    {
        PlayerPrefs.SetInt("Best", 2500);
        Open("Menu1");
        // Two steps right pick car 2, which Best 2500 unlocks, before playing.
        Play("click Main onPlay", "frames 12", "click SelectionController onRight", "click SelectionController onRight",
            "click SelectionController OnPlay", "frames 12");
        Assert.Equal("First", Application.loadedLevelName);
        Assert.True(Shown("UnLockSDKController"));
        Assert.Equal("Cars2", Get<SpriteRenderer>("Car").sprite.name);
        Assert.Equal("Cars2", Get<SpriteRenderer>("shadow").sprite.name);
        // The last bridge call reports the stage start, with the 2500 best score as its final
        // field.
        Assert.Equal("StartStage(" + UnLockSDKController.GAMENAME + "|1|第1关|2500)", LastCall);
        // After two taps and contact with Border, the stage-pass report is the second-to-last call
        // and an interstitial request is the last. The pause control is hidden.
        Play("tap", "tap", "enter Border");
        Assert.Equal("PassStage(" + UnLockSDKController.GAMENAME + "|1|第1关|2500)", AndroidJavaObject.Calls[^2]);
        Assert.Equal("CallIntAds(20033_mission_end_interstitialspic|1)", LastCall);
        Assert.False(Shown("pause"));
    }

    [Fact]
    public void TheEffectsFollowTheSpectrumChangeColourSpinAndOneObjectOutlivesTheScene()
    {
        Open("Menu1");
        // With the given spectrum values, the three visualizer bars reach heights 0.5, 1.5 and 0,
        // rounded to three places.
        Play("spectrum 0.05 0.5", "frames 30");
        Assert.Equal(new[] { 0.5f, 1.5f, 0f }, new[] { 0, 1, 2 }.Select(i => Scale("vizulizer_Object" + i).y).Select(y => (float)System.Math.Round(y, 3)));
        var image = Get<Image>("SwitchColor").color;
        var sprite = Get<SpriteRenderer>("RotateAroundScript").color;
        float angle = Find("RotateAroundScript").transform.eulerAngles.z;
        // Over 30 more frames, both colours must change and the spinner's z angle must grow by 20
        // degrees, to two decimal places.
        Play("frames 30");
        Assert.NotEqual(image, Get<Image>("SwitchColor").color);
        Assert.NotEqual(sprite, Get<SpriteRenderer>("RotateAroundScript").color);
        Assert.Equal(angle + 20, Find("RotateAroundScript").transform.eulerAngles.z, 2);
        // Leaving for Help keeps MyDoNotDestroyOnLoad alive while the Main object is gone.
        Play("click Main onHelp");
        Assert.True(Shown("MyDoNotDestroyOnLoad"));
        Assert.False(Shown("Main"));
    }

    [Fact]
    public void TestRegistersTheCallbackThatTest2Calls()
    {
        // With the callback cleared, Test2.test must run without throwing. Opening Menu1 then
        // registers a callback again.
        Test2.cb = null;
        Test2.test("nothing");
        Open("Menu1");
        Assert.NotNull(Test2.cb);
        string heard = null;
        // A replaced callback receives the exact text passed to Test2.test.
        Test2.cb = text => heard = text;
        Test2.test("called");
        Assert.Equal("called", heard);
    }
}
