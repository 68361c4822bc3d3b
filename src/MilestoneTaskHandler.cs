/*
 * Keeps running totals of player progress in PlayerPrefs, behind a single lazily created instance.
 * Each setter adds its argument to the stored total and writes the sum back, and each getter reads
 * the key fresh, getting 0 if it was never written. The object caches nothing, so every value is
 * shared with any other code that uses the same keys. The two day counters differ from the others:
 * they count consecutive calls that pass 1, drop to 0 on any other argument, and freeze once they
 * reach their cap.
 */
using UnityEngine;

public class MilestoneTaskHandler
{
    /// <summary>
    /// Set on the first read of Instance; the private constructor leaves that getter as the only
    /// way to obtain an object.
    /// </summary>
    static MilestoneTaskHandler instance = null;
    /// <summary>
    /// Each string is used as a PlayerPrefs key, so changing its text starts that counter again
    /// from 0 and leaves the old value stored under the old key.
    /// </summary>
    string DISTANCE_TRAVELLED = "DISTANCE_TRAVELLED";
    string COINS_COLLECTED = "COINS_COLLECTED";
    string SPEED_BOOSTER_COLLECTED = "SPEED_BOOSTER_COLLECTED";
    string TIME_FREEZE = "TIME_FREEZE";

    //Valid ONly for Days Played
    string NO_OF_DAY_PLAYED_5 = "NO_OF_DAY_PLAYED_5";
    string NO_OF_DAY_PLAYED_10 = "NO_OF_DAY_PLAYED_10";

    string NO_OF_TIMES_PLAYED = "NO_OF_TIMES_PLAYED";
    string NO_OF_REFILLED = "NO_OF_REFILLED";

    string FACEBOOK_LIKE = "FACEBOOK_LIKE";

    string RATE_GAME = "RATE_GAME";
   
    string TWEET = "TWEET";
    string SHARE_EVERPLAY = "SHARE_EVERPLAY";


    private MilestoneTaskHandler()
    {

    }

    public static MilestoneTaskHandler Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MilestoneTaskHandler();
            }
            return instance;
        }
    }

    public void EverPlayUploadComplete(int arg0)
    {
        Debug.Log ("EverPlay Upload Complete");
	}

    /// <summary>
    /// Adds to the stored total rather than replacing it: with 120 stored, a call with 35 stores
    /// 155, and a negative argument lowers the total.
    /// </summary>
    public void setDistanceTravelled(int arg0)
    {
        int tempVal = getDistanceTravelled() + arg0;
        PlayerPrefs.SetInt(DISTANCE_TRAVELLED, tempVal);
    }

    public int getDistanceTravelled()
    {
        int temp = PlayerPrefs.GetInt(DISTANCE_TRAVELLED);
        return temp;
    }

   

    public void setCoinsCollected(int arg0)
    {
        int temp = PlayerPrefs.GetInt(COINS_COLLECTED);
        temp += arg0;
        PlayerPrefs.SetInt(COINS_COLLECTED, temp);
    }

    public int getCoinsCollected()
    {
        int temp = PlayerPrefs.GetInt(COINS_COLLECTED);
        return temp;
    }

	public void setSpeedBoosterCollected(int arg0)
	{
		int temp = PlayerPrefs.GetInt(SPEED_BOOSTER_COLLECTED);
		temp += arg0;
		PlayerPrefs.SetInt(SPEED_BOOSTER_COLLECTED, temp);
	}
	
	public int getSpeedBoosterCollected()
	{
		int temp = PlayerPrefs.GetInt(SPEED_BOOSTER_COLLECTED);
		return temp;
	}


	public void setTimeFreezeCollected(int arg0)
	{
		int temp = PlayerPrefs.GetInt(TIME_FREEZE);
		temp += arg0;
		PlayerPrefs.SetInt(TIME_FREEZE, temp);
	}
	
	public int getTimeFreezeCollected()
	{
		int temp = PlayerPrefs.GetInt(TIME_FREEZE);
		return temp;
	}






	public void setNumbersOfTimesPlayed(int arg0)
	{
		int temp = PlayerPrefs.GetInt(NO_OF_TIMES_PLAYED);
		temp += arg0;
		PlayerPrefs.SetInt(NO_OF_TIMES_PLAYED, temp);
	}
	
	public int getsetNumbersOfTimesPlayed()
	{
		int temp = PlayerPrefs.GetInt(NO_OF_TIMES_PLAYED);
		return temp;
	}

	public void setNumberOfRefilled(int arg0)
	{
		int temp = PlayerPrefs.GetInt(NO_OF_REFILLED);
		temp += arg0;
		PlayerPrefs.SetInt(NO_OF_REFILLED, temp);
	}
	
	public int getNumberOfRefilled()
	{
		int temp = PlayerPrefs.GetInt(NO_OF_REFILLED);
		return temp;
	}
   





     /// <summary>
     /// Example: with 3 stored, a call with 1 stores 4, and a call with 0 stores 0. Once the stored
     /// value reaches 5, the whole block is skipped, so later calls, even resetting ones, leave it
     /// at 5.
     /// </summary>
     public void setNumberOfDaysPlayed_5(int arg0)
    {
        int temp = PlayerPrefs.GetInt(NO_OF_DAY_PLAYED_5);
        if (temp < 5)
        {
            if (arg0 == 1)
            {
                temp ++;
            }
            else
            {
                temp = 0;
            }
            PlayerPrefs.SetInt(NO_OF_DAY_PLAYED_5, temp);
        }
    }

    public int getNumberOfDaysPlayed_5()
    {
        int temp = PlayerPrefs.GetInt(NO_OF_DAY_PLAYED_5);
        return temp;
    }

     /// <summary>
     /// Same streak rule with a cap of 10: from 9 a call with 1 stores 10, and after that nothing
     /// changes it.
     /// </summary>
     public void setNumberOfDaysPlayed_10(int arg0)
    {
        int temp = PlayerPrefs.GetInt(NO_OF_DAY_PLAYED_10);
        if (temp < 10)
        {
            if (arg0 == 1)
            {
                temp ++;
            }
            else
            {
                temp =0;
            }
            PlayerPrefs.SetInt(NO_OF_DAY_PLAYED_10, temp);
        }
    }

    public int getNumberOfDaysPlayed_10()
    {
        int temp = PlayerPrefs.GetInt(NO_OF_DAY_PLAYED_10);
        return temp;
    }


}
