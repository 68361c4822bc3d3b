/*
 * Checks the menu's start-up effects, the login call and its answer, moving between scenes, and
 * the text of the ad bridge's Android calls.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuStartKeepsTheScreenAwakeSavesTheSwitchesAndLogsInAfterAFifthOfASecond()
    {
        Screen.sleepTimeout = 0;
        Open("Menu");
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Equal(1, Pref("int_Volume"));
        Assert.Equal(1, Pref("int_Music"));
        // Five frames leave Calls empty and the sixth adds the login, pinning the delay between
        // those two counts.
        Play("frames 5");
        Assert.Empty(AndroidJavaObject.Calls);
        Play("frames 1");
        Assert.Equal(new[] { "CallOneLinkAdsLogin(" + UnLockSDKController.GAMENAME + ")" }, AndroidJavaObject.Calls);
    }

    [Fact]
    public void AnAnsweredLoginIsNotSentAgainWhenTheMenuOpensAgain()
    {
        Open("Menu");
        // The login is answered after it has gone out; going through Milestone and back to Menu
        // then adds no second call and no second SDK object.
        Play("frames 6", "send UnLockSDKController AndroidLoginFinish 2");
        Play("click MenuSystem btn_Play_Clicked", "click MilestoneSceneController open_menu_screen", "frames 10");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Single(AndroidJavaObject.Calls);
        Assert.Equal(1, Count("UnLockSDKController"));
    }

    [Fact]
    public void PlayOpensTheMilestonesAndTheSdkObjectGoesAlong()
    {
        Open("Menu");
        Play("click MenuSystem btn_Play_Clicked");
        Assert.Equal("Milestone", Application.loadedLevelName);
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Shown("UnLockSDKController"));
    }

    [Fact]
    public void TheAdBridgeJoinsTagAndTypeWithABar()
    {
        // The bridge is set up directly, with no scene loaded.
        UnLockSDKController.InitUnLockSDKController();
        var sdk = UnLockSDKController.Instance;
        sdk.ShowIntAds("a", "1");
        sdk.ShowVideoAds("b", "2");
        sdk.ShowOfferWallAds("c", "3");
        sdk.ShowRewardVideoAds("d", "4");
        Assert.Equal(new[] { "CallIntAds(a|1)", "CallVideoAds(b|2)", "CallOfferWallAds(c|3)", "CallRewardedVideoAds(d|4)" }, AndroidJavaObject.Calls);
        Assert.False(sdk.is_ShowResumeAds);
        // A result of "2" is what turns is_ShowResumeAds on here.
        sdk.AndroidShowAdsResult("2");
        Assert.True(sdk.is_ShowResumeAds);
    }
}
