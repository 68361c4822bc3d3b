/*
 * Drives the car selection scene through the GameTest helpers. Each test seeds PlayerPrefs, opens
 * the scene with ToSelection, and sends scripted clicks, frame waits and SDK messages through
 * Play. It then checks labels, scales, prefs and the KeysHandler singleton. Prefs are set before
 * ToSelection so that the scene starts from them. Purchases are checked in both the stored counts
 * and the on-screen text, because the text can lag behind the stored value until enough frames
 * pass.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionTests : GameTest
{
    /// <summary>
    /// Reads the live key count from the KeysHandler singleton, so assertions can compare the
    /// stored balance with what the keysYouHave label shows.
    /// </summary>
    static int Keys => KeysHandler.Instance.getKeys();

    [Fact]
    public void OpeningShowsKeysAndMoneyOwnsCarZeroAloneAndShowsTheLastCar()
    {
        // Car 7 is recorded as the last selected car but never as owned, so the checks below keep
        // the preview apart from ownership.
        PlayerPrefs.SetInt("KEYS", 12);
        PlayerPrefs.SetInt("TotalScore", 2000);
        PlayerPrefs.SetInt("LAST_TIME_CAR_SELECTED", 7);
        ToSelection();
        Play("frames 46");
        Assert.Equal("12", TextOf("keysYouHave"));
        Assert.Equal("2000", TextOf("moneyYouHave"));
        // Car zero counts as owned with no purchase, while car 7 stays unowned even though it is
        // the car previewed.
        Assert.Equal(1, Pref("CAR_SELECTED0"));
        Assert.Equal(0, Pref("CAR_SELECTED7"));
        Assert.True(Shown("tickHUD0"));
        Assert.False(Shown("tickHUD7"));
        Assert.Equal("Cars_7", Get<Image>("CarSeleted").sprite.name);
        // The counter shows the car index plus one, so index 7 reads "8".
        Assert.Equal("8", TextOf("CarCountText"));
    }

    [Theory]
    [InlineData(54, "10", "1000")]
    [InlineData(55, "20", "1500")]
    public void ChoosingACarPreviewsItAndCountsUpItsPrices(int car, string keys, string money)
    {
        ToSelection();
        Play("click MySelectionController carSelected " + car, "frames 46");
        // The chosen car is enlarged to 1.5 while car 0 keeps its normal scale.
        Assert.Equal(new Vector3(1.5f, 1.5f, 1.5f), Scale("Cars_" + car));
        Assert.Equal(Vector3.one, Scale("Cars_0"));
        Assert.Equal("Cars_" + car, Get<Image>("CarSeleted").sprite.name);
        Assert.Equal((car + 1).ToString(), TextOf("CarCountText"));
        Assert.Equal(keys, TextOf("buyByKeysText"));
        Assert.Equal(money, TextOf("buyByMoneyText"));
        // An unowned car swaps the play button for the buy panel, and reselecting owned car 0
        // swaps them back after 10 frames.
        Assert.Equal(Vector3.one, Scale("BuyParentHUD"));
        Assert.Equal(Vector3.zero, Scale("PlayBtnHud"));
        Play("click MySelectionController carSelected 0", "frames 10");
        Assert.Equal(Vector3.zero, Scale("BuyParentHUD"));
        Assert.Equal(Vector3.one, Scale("PlayBtnHud"));
    }

    [Fact]
    public void KeysBuyTheCarShownAndTooFewChangeNothing()
    {
        PlayerPrefs.SetInt("KEYS", 15);
        ToSelection();
        // With 15 keys, buying car 3 leaves 5, so its price is 10 keys.
        Play("click MySelectionController carSelected 3", "click MySelectionController unlockViaKeys", "frames 46");
        Assert.Equal(1, Pref("CAR_SELECTED3"));
        Assert.Equal(5, Keys);
        Assert.Equal("5", TextOf("keysYouHave"));
        Assert.True(Shown("tickHUD3"));
        Assert.Equal(Vector3.one, Scale("PlayBtnHud"));
        Assert.Equal("Car Unlocked...!", TextOf("buyHitPop"));
        // The 30 frames let the success popup run before the next message. Car 4 then costs more
        // than the 5 keys left, so nothing is spent or unlocked.
        Play("frames 30", "click MySelectionController carSelected 4", "click MySelectionController unlockViaKeys", "frames 15");
        Assert.Equal("Not enough keys", TextOf("buyHitPop"));
        Assert.Equal(Vector3.one, Scale("buyHitPop"));
        Assert.Equal(0, Pref("CAR_SELECTED4"));
        Assert.Equal(5, Keys);
        Assert.False(Shown("tickHUD4"));
        // After 15 plus 60 frames the failure popup has collapsed back to scale zero.
        Play("frames 60");
        Assert.Equal(Vector3.zero, Scale("buyHitPop"));
    }

    [Fact]
    public void ASecondMessageStaysItsFullTwoSeconds()
    {
        ToSelection();
        // No keys are seeded, so both unlock attempts fail and show a message, the second coming
        // 29 frames after the first.
        Play("click MySelectionController carSelected 4", "click MySelectionController unlockViaKeys", "frames 29",
            "click MySelectionController unlockViaKeys", "frames 44");
        // The popup is checked 44 frames after the second message and 73 after the first, and must
        // still be at full scale.
        Assert.Equal(Vector3.one, Scale("buyHitPop"));
    }

    [Fact]
    public void MoneyBuysACarFromFiftyFiveForFifteenHundredAndTooLittleChangesNothing()
    {
        PlayerPrefs.SetInt("TotalScore", 2000);
        ToSelection();
        // 2000 money minus the 1500 price of car 60 leaves 500, which is checked in the handler,
        // the label and the TotalScore pref.
        Play("click MySelectionController carSelected 60", "click MySelectionController unlockViaMoney", "frames 46");
        Assert.Equal(1, Pref("CAR_SELECTED60"));
        Assert.Equal(500, KeysHandler.Instance.getMoney());
        Assert.Equal("500", TextOf("moneyYouHave"));
        Assert.True(Shown("tickHUD60"));
        // Car 1 costs more than the 500 left, so the refusal leaves its ownership flag and
        // TotalScore unchanged.
        Play("click MySelectionController carSelected 1", "click MySelectionController unlockViaMoney");
        Assert.Equal("Not enough money", TextOf("buyHitPop"));
        Assert.Equal(0, Pref("CAR_SELECTED1"));
        Assert.Equal(500, Pref("TotalScore"));
    }

    [Fact]
    public void PlayHandsTheCarToTheRunAndBackOpensTheMilestones()
    {
        PlayerPrefs.SetInt("KEYS", 10);
        ToSelection();
        // Back leaves for the Milestone scene at once, with no frames step in between.
        Play("click MySelectionController backPressed");
        Assert.Equal("Milestone", Application.loadedLevelName);
        // Starting from the milestones returns to car selection, where car 2 is bought with keys
        // and then started.
        Play("click MilestoneSceneController startGame", "frames 1", "click MySelectionController carSelected 2",
            "click MySelectionController unlockViaKeys", "click MySelectionController startGame", "frames 1");
        Assert.Equal("Game", Application.loadedLevelName);
        // The run remembers car 2, and the Game scene's Car sprite matches it.
        Assert.Equal(2, Pref("LAST_TIME_CAR_SELECTED"));
        Assert.Equal("Cars_2", Get<SpriteRenderer>("Car").sprite.name);
    }

    [Fact]
    public void AskPopUpsCloseOnATapAndAVideoRewardIsGivenOnce()
    {
        ToSelection();
        // Both ask popups can be open together, and one tap closes them both.
        Play("click MySelectionController showGetMoreKeysHUD", "click MySelectionController showGetMoreDollarHUD", "frames 15");
        Assert.Equal(Vector3.one, Scale("askForKeysHUD"));
        Assert.Equal(Vector3.one, Scale("askForMoneyHUD"));
        Play("tap", "frames 15");
        Assert.Equal(Vector3.zero, Scale("askForKeysHUD"));
        Assert.Equal(Vector3.zero, Scale("askForMoneyHUD"));
        // Choosing ad option 2 closes the money popup. RewardPlayer then grants 100 money, which
        // the label shows after 46 frames.
        Play("click MySelectionController showGetMoreDollarHUD", "click MySelectionController showAds 2", "frames 15");
        Assert.Equal(Vector3.zero, Scale("askForMoneyHUD"));
        Play("click MySelectionController RewardPlayer", "frames 46");
        Assert.Equal(100, KeysHandler.Instance.getMoney());
        Assert.Equal("100", TextOf("moneyYouHave"));
        // An ad request after the reward shows NoChanceLeft, which hides again within 60 more
        // frames. NoAdsFound shows the NoAds popup the same way.
        Play("click MySelectionController showAds 1", "frames 15");
        Assert.Equal(Vector3.one, Scale("NoChanceLeft"));
        Play("frames 60");
        Assert.Equal(Vector3.zero, Scale("NoChanceLeft"));
        Play("click MySelectionController NoAdsFound", "frames 15");
        Assert.Equal(Vector3.one, Scale("NoAds"));
        Play("frames 60");
        Assert.Equal(Vector3.zero, Scale("NoAds"));
    }

    [Fact]
    public void ARewardedVideoAddsThreeKeysAndOnlyOnceAfterComingBack()
    {
        PlayerPrefs.SetInt("KEYS", 4);
        ToSelection();
        Play("click MySelectionController WatchVideoGetKey");
        // The request's argument string is asserted exactly as it is passed to the Android bridge.
        Assert.Equal("CallRewardedVideoAds(20033_getkeys_rewardedvideo|3)", LastCall);
        // Results 1 and 2 grant nothing; only result 3 adds the three keys, taking 4 to 7.
        Play("send UnLockSDKController AndroidShowAdsResult 1", "send UnLockSDKController AndroidShowAdsResult 2");
        Assert.Equal(4, Keys);
        Play("send UnLockSDKController AndroidShowAdsResult 3");
        Assert.Equal(7, Keys);
        // The stored count changes at once, while the label keeps showing 4 until 16 frames pass.
        Assert.Equal("4", TextOf("keysYouHave"));
        Play("frames 16");
        Assert.Equal("7", TextOf("keysYouHave"));
        // After leaving and coming back, one more result 3 gives 10: one grant of three, not one
        // per visit to the scene.
        Play("click MySelectionController backPressed", "click MilestoneSceneController startGame", "frames 1",
            "send UnLockSDKController AndroidShowAdsResult 3");
        Assert.Equal(10, Keys);
    }
}
