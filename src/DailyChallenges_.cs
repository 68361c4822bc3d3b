using System;
using UnityEngine;

/// <summary>
/// Records a run for the milestones: the day played (for the 5 and 10 days streaks), today's
/// longest run, and the stars, freezers and boosters picked up.
/// </summary>
public class DailyChallenges_ : MonoBehaviour
{
    string LAST_DAY_PLAYED = "LAST_DAY_PLAYED";
    string TODAY_METERS = "TODAY_METERS";

    void Start()
    {
        // Days since 1 January of year 1; a missing key reads 0, that is no day played yet.
        int today = (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay);
        int lastDay = PlayerPrefs.GetInt(LAST_DAY_PLAYED);
        if (lastDay == today)
        {
            return;
        }
        if (lastDay != 0 && lastDay != today - 1)
        {
            // A day missed breaks both streaks before today counts.
            MilestoneTaskHandler.Instance.setNumberOfDaysPlayed_5(0);
            MilestoneTaskHandler.Instance.setNumberOfDaysPlayed_10(0);
        }
        MilestoneTaskHandler.Instance.setNumberOfDaysPlayed_5(1);
        MilestoneTaskHandler.Instance.setNumberOfDaysPlayed_10(1);
        PlayerPrefs.SetInt(LAST_DAY_PLAYED, today);
        PlayerPrefs.SetInt(TODAY_METERS, 0);
    }

    public void updateMetersTravelled(int arg0)
    {
        if (arg0 > PlayerPrefs.GetInt(TODAY_METERS))
        {
            PlayerPrefs.SetInt(TODAY_METERS, arg0);
        }
    }

    public void updateCoinsTaken()
    {
        MilestoneTaskHandler.Instance.setCoinsCollected(1);
    }

    public void updateFreezer()
    {
        MilestoneTaskHandler.Instance.setTimeFreezeCollected(1);
    }

    public void updateBoosterTaken()
    {
        MilestoneTaskHandler.Instance.setSpeedBoosterCollected(1);
    }
}
