/*
 * Checks the milestone screen: progress bars and texts filled from saved counters, how key rewards
 * are paid or shown in a pop-up, and the task progress and day streak rules underneath.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MilestoneTests : GameTest
{
    [Fact]
    public void OpeningShowsEachTasksProgressFromTheCounters()
    {
        PlayerPrefs.SetInt("COINS_COLLECTED", 2500);
        PlayerPrefs.SetInt("DISTANCE_TRAVELLED", 12000);
        PlayerPrefs.SetInt("NO_OF_DAY_PLAYED_5", 2);
        PlayerPrefs.SetInt("KEYS", 7);
        PlayerPrefs.SetInt("TotalScore", 300);
        PlayerPrefs.SetInt("IS_KEYS_TAKEN4", 1);
        Open("Milestone");
        // After 20 frames bar 3 is only partway toward its 0.25, so the bars fill over frames
        // rather than at once.
        Play("frames 20");
        Assert.InRange(Get<Image>("milestoneXP3").fillAmount, 0.05f, 0.2f);
        Play("frames 26");
        // Expected share for each task; the texts below read as goal minus counter, for example
        // 10000 - 2500 = 7500 stars, 100000 - 12000 = 88000 m and 5 - 2 = 3 days.
        float[] shares = { 1, 0, 0, 0.25f, 1, 0.4f, 0, 0, 0, 0.12f, 0 };
        for (int i = 0; i < 11; i++)
        {
            Assert.Equal(shares[i], Get<Image>("milestoneXP" + i).fillAmount, 3);
            Assert.Equal(Scenes.KeyRewards[i].ToString(), TextOf("keyText" + i));
            Assert.Equal(shares[i] >= 1, Get<Animator>("Key" + i).enabled);
        }
        // The HUD bar is the sum of the shares, 1 + 0.25 + 1 + 0.4 + 0.12 = 2.77, times 0.0625.
        Assert.Equal(2.77f * 0.0625f, Get<Image>("XP_HUD").fillAmount, 3);
        Assert.True(Shown("Key4"));
        // The preset taken flag for key 4 comes back as 0 and the key stays shown.
        Assert.Equal(0, Pref("IS_KEYS_TAKEN4"));
        Assert.Equal("7", TextOf("KeysHUDText"));
        Assert.Equal("300", TextOf("ScoreHUD"));
        Assert.Equal("Collect 7500 Stars", TextOf("collect10kStars"));
        Assert.Equal("Travel 88000m", TextOf("Travel1000k"));
        Assert.Equal("Done...!", TextOf("Travel10k"));
        Assert.Equal("Play 3 Days regularly", TextOf("welcm5Th"));
        Assert.Equal("Collect 5000 Speed Boosters", TextOf("collect5kBoost"));
    }

    [Fact]
    public void AFinishedTasksKeyPaysItsRewardOnceAndStaysHidden()
    {
        Open("Menu");
        // With fresh preferences task 0 already counts as finished, so its key pays 5 and hides;
        // the second visit shows that it pays no more.
        Play("click MenuSystem btn_Play_Clicked", "frames 1", "click MilestoneSceneController open_Pop_Up 0", "frames 46");
        Assert.Equal(5, KeysHandler.Instance.getKeys());
        Assert.Equal("5", TextOf("KeysHUDText"));
        Assert.Equal("trigger", Get<Animator>("KeysHUDParent").values["update_key"]);
        Assert.False(Shown("Key0"));
        Play("click MilestoneSceneController open_menu_screen", "click MenuSystem btn_Play_Clicked", "frames 47");
        Assert.False(Shown("Key0"));
        Assert.Equal("5", TextOf("KeysHUDText"));
    }

    [Fact]
    public void AnUnfinishedTasksKeyShowsItsRewardAndAnotherReplacesIt()
    {
        Open("Milestone");
        Play("click MilestoneSceneController open_Pop_Up 3", "frames 15");
        Assert.Equal(Vector3.one, Scale("popUp"));
        Assert.Equal("20", TextOf("popUpKeys"));
        // Opening another pop-up midway first shrinks the open one, still showing 20, and then
        // grows it again with 25.
        Play("click MilestoneSceneController open_Pop_Up 4", "frames 10");
        Assert.True(Scale("popUp").x < 1);
        Assert.Equal("20", TextOf("popUpKeys"));
        Play("frames 20");
        Assert.Equal(Vector3.one, Scale("popUp"));
        Assert.Equal("25", TextOf("popUpKeys"));
        // A tap closes the pop-up to zero scale within 15 frames.
        Play("tap", "frames 15");
        Assert.Equal(Vector3.zero, Scale("popUp"));
    }

    [Fact]
    public void TheMenuAndPlayButtonsLeave()
    {
        Open("Milestone");
        Play("click MilestoneSceneController open_menu_screen");
        Assert.Equal("Menu", Application.loadedLevelName);
        Play("click MenuSystem btn_Play_Clicked", "click MilestoneSceneController startGame");
        Assert.Equal("Selection", Application.loadedLevelName);
    }

    [Fact]
    public void ACountingTaskGrowsToItsGoalAndAnUnknownTaskCountsAsDone()
    {
        var task = new GameObject("task").AddComponent<MilestoneTask>();
        PlayerPrefs.SetInt("SPEED_BOOSTER_COLLECTED", 2500);
        PlayerPrefs.SetInt("NO_OF_REFILLED", 5);
        task.updateValues();
        // Doubling both counters takes tasks 1 and 8 from 0.5 to 1 and task 10 from 0.25 to 0.5;
        // indexes 11 and -1 give 1.
        Assert.Equal(0.5f, task.checkProgress(1), 3);
        Assert.Equal(0.5f, task.checkProgress(8), 3);
        Assert.Equal(0.25f, task.checkProgress(10), 3);
        PlayerPrefs.SetInt("SPEED_BOOSTER_COLLECTED", 5000);
        PlayerPrefs.SetInt("NO_OF_REFILLED", 10);
        task.updateValues();
        Assert.Equal(1f, task.checkProgress(1));
        Assert.Equal(1f, task.checkProgress(8));
        Assert.Equal(0.5f, task.checkProgress(10), 3);
        Assert.Equal(1f, task.checkProgress(11));
        Assert.Equal(1f, task.checkProgress(-1));
    }

    [Fact]
    public void DayStreaksResetOnAZeroAndStopAtFiveAndTen()
    {
        var handler = MilestoneTaskHandler.Instance;
        handler.setNumberOfDaysPlayed_5(1);
        handler.setNumberOfDaysPlayed_5(1);
        // A 1 adds a day and a 0 resets the count.
        handler.setNumberOfDaysPlayed_5(0);
        Assert.Equal(0, handler.getNumberOfDaysPlayed_5());
        for (int day = 0; day < 12; day++)
        {
            handler.setNumberOfDaysPlayed_5(1);
            handler.setNumberOfDaysPlayed_10(1);
        }
        // Once a streak reaches 5 or 10 it stays there: twelve more days stop at the cap and a 0
        // no longer resets it.
        handler.setNumberOfDaysPlayed_5(0);
        handler.setNumberOfDaysPlayed_10(0);
        Assert.Equal(5, handler.getNumberOfDaysPlayed_5());
        Assert.Equal(10, handler.getNumberOfDaysPlayed_10());
    }
}
