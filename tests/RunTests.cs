/*
 * Plays whole runs through the Game and Help scenes and the day count, checking heading and speed
 * after taps and trigger entries, score, pick-ups, the laid road, game-over records and ad calls,
 * pause and restart, border colours, tutorial corners and the background.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
    static Vector2 Velocity => Get<Rigidbody2D>("Player").velocity;

    static int Score => Get<Plyer_Control>("Player").ScoreCount;

    [Fact]
    public void TheRunStartsOnTheOpeningRoadWithTheChosenCarAndTimeStill()
    {
        PlayerPrefs.SetInt("Best", 40);
        PlayerPrefs.SetInt("GameCount", 2);
        ToGame();
        var road = Engine.Objects.Select(o => o.name).Where(n => n.StartsWith("RoadBlock") || n.StartsWith("Corner")).ToList();
        // Road pieces in creation order: RoadBlock1 is the 13th and Corner1 the 16th, then 3 to 5
        // further pieces and Corner2 last, giving 20 to 22 pieces.
        Assert.Equal(new[] { 12, 15 }, new[] { road.IndexOf("RoadBlock1(Clone)"), road.IndexOf("Corner1(Clone)") });
        Assert.Equal("Corner2(Clone)", road.Last());
        Assert.InRange(road.Count, 15 + 1 + 3 + 1, 15 + 1 + 5 + 1);
        Assert.Equal(32, Count("Border(Clone)"));
        // The 32 plain borders are fixed, while Border1 comes two per piece past the 17th plus
        // two, for example 21 pieces give 2 × 4 + 2 = 10.
        Assert.Equal(2 * (road.Count - 17) + 2, Count("Border1(Clone)"));
        Assert.Equal("Cars_0", Get<SpriteRenderer>("Car").sprite.name);
        Assert.Equal("Cars_0", Get<SpriteRenderer>("shadow").sprite.name);
        Assert.NotEqual(Color.white, Get<TrailRenderer>("Trail").material.color);
        Assert.Single(Engine.Objects, o => o.name.StartsWith("trailParticle") && o.activeSelf);
        // The start call carries the saved best of 40, and GameCount rises from 2 to 3.
        Assert.Equal("StartStage(" + UnLockSDKController.GAMENAME + "|1|第1关|40)", LastCall);
        Assert.Equal(3, Pref("GameCount"));
        Play("frames 10");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(Vector3.zero, Find("Player").transform.position);
    }

    [Fact]
    public void TapsStartTheRunThenEachTurnFlipsTheHeadingScoresAndEveryFifteenthSpeedsUp()
    {
        ToGame();
        // The first tap only starts the run: time runs, the hint gives way to pause and score, and
        // the car heads up at 6.
        Play("tap");
        Assert.False(Shown("tap"));
        Assert.True(Shown("pause"));
        Assert.True(Shown("Score"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new Vector2(0, 6), Velocity);
        Play("frames 45");
        Assert.Equal("1m", TextOf("distance"));
        // Each later tap swaps the heading between (0, 6) and (6, 0) and scores 1; the camera
        // holds one iTween, since a new tween of the same kind replaces the old one.
        Play("tap");
        Assert.Equal(new Vector2(6, 0), Velocity);
        Assert.Equal("$1", TextOf("Score"));
        Assert.Single(Find("mainCam").GetComponents<iTween>());
        Play("tap");
        Assert.Equal(new Vector2(0, 6), Velocity);
        for (int turn = 3; turn <= 15; turn++)
        {
            Play("tap");
        }
        Assert.Equal("$15", TextOf("Score"));
        Assert.Equal("2m", TextOf("distance"));
        Play("frames 10");
        // After the fifteenth turn the speed rises gradually: between 6.1 and 6.4 ten frames on,
        // and 6.5 twenty frames later.
        Assert.InRange(Plyer_Control.turnSpeed, 6.1f, 6.4f);
        Play("frames 20");
        Assert.Equal(6.5f, Plyer_Control.turnSpeed);
    }

    [Fact]
    public void TapsInTheTopQuarterDuringPowerRedOrWhilePausedDoNotTurn()
    {
        ToGame();
        // With a 1280-high screen, y 961 lies above 960, three quarters of the height, and is
        // ignored, while 959 turns.
        Play("tap", "tap 360 961");
        Assert.Equal(new Vector2(0, 6), Velocity);
        Play("tap 360 959");
        Assert.Equal(new Vector2(6, 0), Velocity);
        // A paused tap does not turn, and under PowerRed the speed is 9 and taps do not turn, so
        // the turn at 959 is the only point.
        Play("click MenuControl onPause", "tap");
        Play("click MenuControl onresume", "enter PowerRed", "tap");
        Assert.Equal(new Vector2(9, 0), Velocity);
        Assert.Equal(1, Score);
    }

    [Fact]
    public void AGiftScoresFiveAndSlowAndPowerRedChangeTheSpeedForTenSeconds()
    {
        ToGame();
        Play("tap");
        var at = Find("Player").transform.position;
        // A gift scores 5, leaves a PlusFive where the car was, is itself removed and counts one
        // coin.
        Play("enter Gift");
        Assert.Equal(5, Score);
        Assert.Equal(at, Find("PlusFive(Clone)").transform.position);
        Assert.Equal(0, Count("Gift"));
        Assert.Equal(1, Pref("COINS_COLLECTED"));
        // Slow halves the speed to 3, shows the timer and counts one freeze; the change lasts past
        // 290 frames and is gone by 305.
        Play("enter Slow");
        Assert.Equal(new Vector2(0, 3), Velocity);
        Assert.True(Shown("timer"));
        Assert.Equal(1, Pref("TIME_FREEZE"));
        Play("frames 290");
        Assert.Equal(3, Plyer_Control.turnSpeed);
        Play("frames 15");
        Assert.Equal(new Vector2(0, 6), Velocity);
        Assert.False(Shown("timer"));
        Play("enter PowerRed");
        Assert.Equal(new Vector2(0, 9), Velocity);
        Assert.Equal(1, Pref("SPEED_BOOSTER_COLLECTED"));
        // Under PowerRed the corners turn the car, each scoring 1 for 7 in all; after 305 more
        // frames the speed is back to 6 and a corner no longer turns it.
        Play("enter Corner1");
        Assert.Equal(new Vector2(9, 0), Velocity);
        Play("enter Corner2");
        Assert.Equal(new Vector2(0, 9), Velocity);
        Assert.Equal(7, Score);
        Play("frames 305");
        Assert.Equal(new Vector2(0, 6), Velocity);
        Play("enter Corner1");
        Assert.Equal(new Vector2(0, 6), Velocity);
    }

    [Fact]
    public void LeavingTheMarkedBlockLaysTwoMoreLegsWithAtMostOnePowerUp()
    {
        ToGame();
        // Leaving the marked block lays two more legs, bringing each corner kind to three and
        // RoadBlock1 to two.
        Play("exit VerticalCollider1");
        Assert.Equal(3, Count("Corner1(Clone)"));
        Assert.Equal(3, Count("Corner2(Clone)"));
        Assert.Equal(2, Count("RoadBlock1(Clone)"));
        for (int leg = 0; leg < 20; leg++)
        {
            Play("exit VerticalCollider1");
        }
        // After 21 legs at most one slow or fast power-up is on the road and at least one gift is.
        Assert.InRange(Count("SlowGame(Clone)") + Count("CollectableFast(Clone)"), 0, 1);
        Assert.NotEqual(0, Count("Collectablegift(Clone)"));
    }

    [Fact]
    public void ABorderEndsTheRunOnceAndRecordsIt()
    {
        PlayerPrefs.SetInt("TotalScore", 100);
        ToGame();
        Play("tap", "tap", "tap", "frames 60", "enter Border");
        Assert.True(Shown("Collide_Partical"));
        Assert.Equal(1, Get<AudioSource>("audio_Collide").plays);
        Assert.Equal(Vector2.zero, Velocity);
        Assert.True(Shown("gameOver"));
        Assert.False(Shown("pause"));
        Assert.Equal("2", TextOf("CurrentScore"));
        Assert.Equal("2", TextOf("BestScore"));
        // Three taps made two turns, so the records are TotalScore 100 + 2, Best 2, one death, 2
        // of distance and one game played; PassStage then goes out before an interstitial ad.
        Assert.Equal(new[] { 102, 2, 1, 2, 1 }, new[] { "TotalScore", "Best", "Died", "DISTANCE_TRAVELLED", "NO_OF_TIMES_PLAYED" }.Select(Pref));
        Assert.Equal("PassStage(" + UnLockSDKController.GAMENAME + "|1|第1关|2)", AndroidJavaObject.Calls[^2]);
        Assert.Equal("CallIntAds(20033_mission_end_interstitialspic|1)", LastCall);
        int calls = AndroidJavaObject.Calls.Count;
        // A second border hit changes no record, plays no sound and sends no call.
        Play("enter Border");
        Assert.Equal(new[] { 102, 2, 1 }, new[] { "TotalScore", "DISTANCE_TRAVELLED", "NO_OF_TIMES_PLAYED" }.Select(Pref));
        Assert.Equal(1, Get<AudioSource>("audio_Collide").plays);
        Assert.Equal(calls, AndroidJavaObject.Calls.Count);
    }

    [Fact]
    public void GameOverAdsAlternateAndTheBestIsKeptOnlyWhenBeaten()
    {
        ToGame();
        Play("tap", "tap", "tap", "enter Border");
        Assert.Equal("CallIntAds(20033_mission_end_interstitialspic|1)", LastCall);
        // The ad kind alternates between picture and video at each game over; the second run
        // scores 1, below 2, so Best stays 2.
        Play("click MenuControl onRestart", "frames 1", "tap", "tap", "enter Border");
        Assert.Equal("CallVideoAds(20033_mission_end_interstitialsvideo|2)", LastCall);
        Assert.Equal(2, Pref("Best"));
        Assert.Equal("2", TextOf("BestScore"));
        // Five taps give 4, above 2, so Best takes the new score.
        Play("click MenuControl onRestart", "frames 1", "tap", "tap", "tap", "tap", "tap", "enter Border");
        Assert.Equal("CallIntAds(20033_mission_end_interstitialspic|1)", LastCall);
        Assert.True(Score > 2);
        Assert.Equal(Score, Pref("Best"));
    }

    [Fact]
    public void ARestartAfterACrashHeadingRightUnderPowerRedStartsAsTheFirstRunDoes()
    {
        ToGame();
        Play("tap", "enter PowerRed", "enter Corner1");
        Assert.Equal(new Vector2(9, 0), Velocity);
        // The restart resets score, speed and heading: the first tap heads up at 6 and the next
        // turns right at 6.
        Play("enter Border", "click MenuControl onRestart", "frames 1", "tap");
        Assert.Equal("$0", TextOf("Score"));
        Assert.Equal(new Vector2(0, 6), Velocity);
        Play("tap");
        Assert.Equal(new Vector2(6, 0), Velocity);
    }

    [Fact]
    public void PauseResumeRestartAndHome()
    {
        ToGame();
        Play("tap", "click MenuControl onPause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PausePanel"));
        Play("click MenuControl onresume", "tap");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PausePanel"));
        Assert.Equal(new Vector2(6, 0), Velocity);
        // Restart reloads Game and, after a frame, counts as another game: score 0 and GameCount
        // 2.
        Play("click MenuControl onRestart");
        Assert.Equal("Game", Application.loadedLevelName);
        Play("frames 1");
        Assert.Equal(0, Score);
        Assert.Equal(2, Pref("GameCount"));
        Play("click MenuControl onPause", "click MenuControl onHome", "frames 1");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheBorderColourKeepsFadingToNewColoursOrIsOneRandomColour()
    {
        ToGame();
        var menu = Get<MenuControl>("MenuControl");
        Play("tap", "frames 31");
        var colour = menu.borderMat.color;
        Play("frames 15");
        Assert.NotEqual(colour, menu.borderMat.color);
        Engine.Load("Game");
        menu = Get<MenuControl>("MenuControl");
        // Set before the first frame after a reload, the random mode gives one colour, not white,
        // that holds through 40 frames of play.
        menu.isPathColorRandom = true;
        Play("frames 1");
        colour = menu.borderMat.color;
        Play("tap", "frames 40");
        Assert.NotEqual(Color.white, colour);
        Assert.Equal(colour, menu.borderMat.color);
    }

    [Fact]
    public void TheTutorialStopsAtTheFirstTwoCornersAndOpensFirstAfterTen()
    {
        Open("Help");
        // At the first tutorial corner the car stops, a thumb shows, the hint sits at (-50, -100)
        // and the Player light is off; a tap then turns it right at 5.
        Play("tap", "enter CornerHelp1");
        Assert.Equal(0, Plyer_Control.turnSpeed);
        Assert.True(Shown("Thumb"));
        Assert.Equal(new Vector3(-50, -100, 0), Find("TapToTurn").transform.localPosition);
        Assert.False(Get<Light>("Player").enabled);
        Play("tap");
        Assert.Equal(new Vector2(5, 0), Velocity);
        Assert.False(Shown("Thumb"));
        Play("exit CornerHelp1", "enter CornerHelp2");
        Assert.True(Shown("TapToTurn"));
        Assert.Equal(new Vector3(50, 100, 0), Find("TapToTurn").transform.localPosition);
        // Awesome stays hidden after four corner exits and shows after the fifth.
        Play("tap", "exit CornerHelp2", "enter CornerHelp1", "exit CornerHelp1", "enter CornerHelp1", "exit CornerHelp1");
        Assert.False(Shown("Awesome"));
        Play("enter CornerHelp1", "exit CornerHelp1");
        Assert.True(Shown("Awesome"));
        for (int corner = 6; corner <= 11; corner++)
        {
            Play("enter CornerHelp2");
        }
        // After six more corner entries a tap does not leave Help; 300 frames later Gotit shows
        // with the car stopped, and only then does a tap open First.
        Play("tap");
        Assert.Equal("Help", Application.loadedLevelName);
        Assert.False(Shown("Gotit"));
        Play("frames 300");
        Assert.True(Shown("Gotit"));
        Assert.Equal(Vector2.zero, Velocity);
        Play("tap");
        Assert.Equal("First", Application.loadedLevelName);
    }

    [Fact]
    public void TheBackgroundFitsTheCameraAndScrollsAtTheCarsSpeed()
    {
        Open("Help");
        // The width follows the 720 by 1280 screen: 10 × 720 / 1280 = 5.625.
        Assert.Equal(new Vector3(10f * 720 / 1280, 10, 1), Scale("Background"));
        Play("tap", "tap");
        float y = Find("Background").transform.position.y;
        Play("frames 3");
        // While the car runs the background moves down 0.5 over 3 frames; stopped at a tutorial
        // corner, it does not move.
        Assert.Equal(y - 0.5f, Find("Background").transform.position.y, 3);
        Play("enter CornerHelp1");
        y = Find("Background").transform.position.y;
        Play("frames 3");
        Assert.Equal(y, Find("Background").transform.position.y);
    }

    [Theory]
    [InlineData(null, 3)]
    [InlineData(1, 3)]
    [InlineData(0, 2)]
    [InlineData(3, 1)]
    public void TheDaysPlayedCountOnTheFirstRunOfADayAndRestartAfterAGap(int? daysSinceLastRun, int streak)
    {
        // Today as whole days since the start of DateTime, the form in which LAST_DAY_PLAYED is
        // stored.
        int today = (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay);
        PlayerPrefs.SetInt("NO_OF_DAY_PLAYED_5", 2);
        PlayerPrefs.SetInt("NO_OF_DAY_PLAYED_10", 2);
        PlayerPrefs.SetInt("TODAY_METERS", 50);
        if (daysSinceLastRun.HasValue)
        {
            PlayerPrefs.SetInt("LAST_DAY_PLAYED", today - daysSinceLastRun.Value);
        }
        ToGame();
        // No saved day, or yesterday, adds a day, 2 to 3; today keeps 2 and the 50 meters; a
        // three-day gap restarts at 1; meters are 0 in every row but today's.
        Assert.Equal(streak, Pref("NO_OF_DAY_PLAYED_5"));
        Assert.Equal(streak, Pref("NO_OF_DAY_PLAYED_10"));
        Assert.Equal(today, Pref("LAST_DAY_PLAYED"));
        Assert.Equal(daysSinceLastRun == 0 ? 50 : 0, Pref("TODAY_METERS"));
    }
}
