/*
 * Keeps each milestone's progress as a PlayerPrefs float "Task_<index>" between 0 and 1, and
 * whether its key was claimed as an int "IS_KEYS_TAKEN<index>". updateValues sets every entry to 0
 * on the first run, then recomputes all eleven tasks from the counters in MilestoneTaskHandler.
 * Apart from Task_0, which always writes 1, each task writes 1 once its counter reaches the goal
 * and otherwise the counter times the reciprocal of the goal, so progress grows linearly.
 * checkProgress and getKeysTakenStatus only read what updateValues and setKeysTakenStatus stored,
 * so callers run updateValues first.
 */
using UnityEngine;

public class MilestoneTask : MonoBehaviour
{

    /// <summary>
    /// Must match the switch cases in updateTask and checkProgress; an index without a case
    /// computes no progress, and checkProgress reports it as 1.
    /// </summary>
    int taskCount = 11; //total number of unlockable tasks
    string MILESTONE_TASK_FIRST_TIME = "MILESTONE_TASK_FIRST_TIME";
    string IS_KEYS_TAKEN = "IS_KEYS_TAKEN";


    /* milestone list
     * 0-task_complete
     * 1-boost5k
     * 2-Play10Days
     * 3-stars10k
     * 4-travel10k
     * 5-play5Days
     * 6-Freez5k
     * 7-Play500Times
     * 8-Refuel10Times
     * 9-Travel100k
     * 10-Refuel20Times
     */

    void Start()
    {

    }

    public void updateValues()
    {
        // GetInt returns 0 for a missing key, so this block runs on a fresh install or after
        // PlayerPrefs.DeleteAll.
        if (PlayerPrefs.GetInt(MILESTONE_TASK_FIRST_TIME) == 0)
        {
            PlayerPrefs.SetInt(MILESTONE_TASK_FIRST_TIME, 1);
            for (int x = 0; x < taskCount; x++)
            {
                setStatus(x, 0f);
                // Each key is the prefix plus the index, e.g. IS_KEYS_TAKEN3 for milestone 3.
                PlayerPrefs.SetInt(IS_KEYS_TAKEN + x, 0);
            }
        }

        for (int x = 0; x < taskCount; x++)
        {
            updateTask(x);
        }
    }

    /// <summary>
    /// Only sets the flag; the first-run setup in updateValues is the only place that writes it
    /// back to 0.
    /// </summary>
    public void setKeysTakenStatus(int arg0)
    {
        PlayerPrefs.SetInt(IS_KEYS_TAKEN + arg0, 1);
    }

    public bool getKeysTakenStatus(int arg0)
    {
        int temp_val = PlayerPrefs.GetInt(IS_KEYS_TAKEN + arg0);
        // Any nonzero stored value counts as taken.
        if (temp_val == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    float getTaskStatus(int arg0)
    {
        // GetFloat returns 0 for a task never written, so a task with no stored value reads as no
        // progress.
        return PlayerPrefs.GetFloat("Task_" + arg0);
    }

    void setStatus(int TaskCount, float TaskStatus)
    {
        PlayerPrefs.SetFloat("Task_" + TaskCount, TaskStatus);
    }

    public float checkProgress(int arg0)
    {
        // Each case reads the "Task_" float with the same index; any index outside 0–10, including
        // negatives, returns 1, which counts as complete.
        switch (arg0)
        {
            case 0:
                return getTaskStatus(0);
            case 1:
                return getTaskStatus(1);
            case 2:
                return getTaskStatus(2);
            case 3:
                return getTaskStatus(3);
            case 4:
                return getTaskStatus(4);
            case 5:
                return getTaskStatus(5);
            case 6:
                return getTaskStatus(6);
            case 7:
                return getTaskStatus(7);
            case 8:
                return getTaskStatus(8);
            case 9:
                return getTaskStatus(9);
            case 10:
                return getTaskStatus(10);
            default:
                return 1;
        }
    }

    void updateTask(int arg0)
    {
        switch (arg0)
        {
            case 0:
                Task_0(0);
                break;
            case 1:
                Task_1(1);
                break;
            case 2:
                Task_2(2);
                break;
            case 3:
                Task_3(3);
                break;
            case 4:
                Task_4(4);
                break;
            case 5:
                Task_5(5);
                break;
            case 6:
                Task_6(6);
                break;
            case 7:
                Task_7(7);
                break;
            case 8:
                Task_8(8);
                break;
            case 9:
                Task_9(9);
                break;
            case 10:
                Task_10(10);
                break;
            default:
                break;
        }
    }

    #region --< Definac Individual Task Logic here ---

    /// <summary>
    /// Writes 1 on every call, so this milestone is complete from the first visit.
    /// </summary>
    void Task_0(int arg0) //welcome task
    {
        PlayerPrefs.SetFloat("Task_" + arg0, 1f);
    }

    void Task_1(int arg0) //Collect 5k Speed Boosts
    {
        int temp_int = MilestoneTaskHandler.Instance.getSpeedBoosterCollected();
        Debug.Log("speed boosters :" + temp_int);
        if (temp_int >= 5000)
        {
            PlayerPrefs.SetFloat("Task_" + arg0, 1f);
        }
        else
        {
            // 0.0002 is 1/5000, so 2500 boosters give 0.5.
            float temp = 0.0002f;
            PlayerPrefs.SetFloat("Task_" + arg0, temp * temp_int);
        }
    }


    void Task_2(int arg0) //PLAY 10 DAYS REGULARLY
    {
        int temp_int = MilestoneTaskHandler.Instance.getNumberOfDaysPlayed_10();
        // More than 9 means at least 10 days; 7 days give 0.1 × 7 = 0.7.
        if (temp_int > 9)
        {
            PlayerPrefs.SetFloat("Task_" + arg0, 1f);
        }
        else
        {
            float temp = 0.1f * (temp_int);
            PlayerPrefs.SetFloat("Task_" + arg0, temp);
        }
    }


    void Task_3(int arg0) //Collect 10k stars
    {
        int temp_int = MilestoneTaskHandler.Instance.getCoinsCollected();

        Debug.Log("stars :" + temp_int);

        if (temp_int >= 10000)
        {
            PlayerPrefs.SetFloat("Task_" + arg0, 1f);
        }
        else
        {
            // 0.0001 is 1/10000, so 4000 stars give 0.4.
            float temp = 0.0001f;
            PlayerPrefs.SetFloat("Task_" + arg0, temp * temp_int);
        }
    }


    void Task_4(int arg0)  //TRAVEL 10K
    {
        int temp_int = MilestoneTaskHandler.Instance.getDistanceTravelled();

        Debug.Log("travel :" + temp_int);

        if (temp_int >= 10000)
        {
            PlayerPrefs.SetFloat("Task_" + arg0, 1f);
        }
        else
        {
            // Same scale as the stars task: 2500 m gives 0.25.
            float temp = 0.0001f;
            PlayerPrefs.SetFloat("Task_" + arg0, temp * temp_int);
        }
    }

    void Task_5(int arg0)  //PLAY 5 DAYS REGULARLY
    {
        int temp_int = MilestoneTaskHandler.Instance.getNumberOfDaysPlayed_5();

        // More than 4 means 5 days or more; 3 days give 0.6.
        if (temp_int > 4)
        {
            PlayerPrefs.SetFloat("Task_" + arg0, 1f);
        }
        else
        {
            float temp = 0.2f * (temp_int);
            PlayerPrefs.SetFloat("Task_" + arg0, temp);
        }
    }

    void Task_6(int arg0) //COLLECT 5000 FREEZES
    {
        int temp = MilestoneTaskHandler.Instance.getTimeFreezeCollected();
        Debug.Log("freezers :" + temp);

        if (temp >= 5000)
        {
            PlayerPrefs.SetFloat("Task_" + arg0, 1f);
        }
        else {
            // 1/5000 per freezer, the same scale as Task_1.
            float var = 0.0002f;
            PlayerPrefs.SetFloat("Task_" + arg0, var * temp);
        }
    }

    void Task_7(int arg0)   //PLAY 500 TIMES
    {
        int temp_int = MilestoneTaskHandler.Instance.getsetNumbersOfTimesPlayed();
        Debug.Log("Times Played :" + temp_int);
        if (temp_int >= 500)
        {

            PlayerPrefs.SetFloat("Task_" + arg0, 1f);
        }
        else
        {
            // 0.002 is 1/500, so 125 plays give 0.25.
            float temp = 0.002f;
            PlayerPrefs.SetFloat("Task_" + arg0, temp * temp_int);
        }
    }

    void Task_8(int arg0) //refuel 10 times
    {
        int temp_int = MilestoneTaskHandler.Instance.getNumberOfRefilled();

        if (temp_int >= 10)
        {
            PlayerPrefs.SetFloat("Task_" + arg0, 1f);
        }
        else
        {
            // 0.1 per refill, so 4 refills give 0.4.
            float temp = 0.1f;
            PlayerPrefs.SetFloat("Task_" + arg0, temp * temp_int);
        }
    }

    void Task_9(int arg0) //travel 100k
    {
        // Reads the same distance counter as Task_4, so 10000 m completes Task_4 but gives only
        // 0.1 here.
        int temp_int = MilestoneTaskHandler.Instance.getDistanceTravelled();

        if (temp_int >= 100000)
        {
            PlayerPrefs.SetFloat("Task_" + arg0, 1f);
        }
        else
        {
            float temp = 0.00001f;
            PlayerPrefs.SetFloat("Task_" + arg0, temp * temp_int);
        }
    }

    void Task_10(int arg0)  //refuel 20 times
    {
        // Shares the refill counter with Task_8; at 0.05 per refill, 8 refills give 0.4.
        int temp_int = MilestoneTaskHandler.Instance.getNumberOfRefilled();

        if (temp_int >= 20)
        {
            PlayerPrefs.SetFloat("Task_" + arg0, 1f);
        }
        else
        {
            float temp = 0.05f;
            PlayerPrefs.SetFloat("Task_" + arg0, temp * temp_int);
        }
    }

    #endregion
}
