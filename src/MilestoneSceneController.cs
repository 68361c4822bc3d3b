/*
 * Builds the milestone screen from saved progress and lets the player claim key rewards.
 * updateTextValues first has MilestoneTask recompute every "Task_" value. It then copies each
 * milestone's progress into milestoneTarget[x].z, capped at 1, while milestoneTarget[x].y holds
 * that milestone's key reward. Coroutines count the score, the key total and each reward up from
 * zero and fill the progress bars over 1.5 seconds, and the text labels show what remains of each
 * goal. Tapping a completed key grants its reward and hides it; tapping an unfinished one shows a
 * pop-up with the reward, which most clicks then close.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MilestoneSceneController : MonoBehaviour
{

    /// <summary>
    /// When set in the inspector, Start wipes every PlayerPrefs key, including the total score, the
    /// keys-taken flags and the sound settings, before anything is read.
    /// </summary>
    public bool delPref;

    public GameObject KeysHUDParent;
    public GameObject ScoreHUD;
    public GameObject KeysHUDText;
    public GameObject popUp;
    public GameObject XP_HUD;

    public GameObject[] milestoneXP;
    public GameObject[] keyText;
    public GameObject[] Key;

    public GameObject collect5kBoost;
    public GameObject collect10kStars;
    public GameObject collect5kfreeze;
    public GameObject welcm5Th;
    public GameObject welcm10Th;
    public GameObject Play100Time;
    public GameObject Refule10Time;
    public GameObject Refule20Time;
    public GameObject Travel1000k;
    public GameObject Travel10k;

    public Text popUpKeys;
    public Text keysHUD;
    public Text scoreHUD;

    /// <summary>
    /// Indexed in step with milestoneXP, keyText and Key, so it needs at least milestoneXP.Length
    /// entries; y is the key reward and z is the progress written at runtime.
    /// </summary>
    public Vector3[] milestoneTarget;
    bool isPopUpOpen = false;

    float duration = 1.5f;

    GameObject myObj;
    float timer;
    int temp_keys0;

    void Start()
    {
        if (delPref)
        {
            PlayerPrefs.DeleteAll();
        }

        updateTextValues();
        myObj = GameObject.FindGameObjectWithTag("Google");
    }

    void updateTextValues()
    {
        // Must run before checkProgress so that the stored task floats reflect the current
        // counters.
        GetComponent<MilestoneTask>().updateValues();
        float temp_var = 0;
        for (int x = 0; x < milestoneXP.Length; x++)
        {
            milestoneTarget[x].z = GetComponent<MilestoneTask>().checkProgress(x);
            if (milestoneTarget[x].z >= 1)
            {
                milestoneTarget[x].z = 1.0f;
                // Enabling the animator marks a finished milestone's key; a key already claimed is
                // then hidden by the check below.
                Key[x].GetComponent<Animator>().enabled = true;
            }

            if (GetComponent<MilestoneTask>().getKeysTakenStatus(x))
            {
                Key[x].SetActive(false);
            }

            // Sum of all progress values; the XP bar uses a sixteenth of it, so eleven completed
            // milestones fill 11 × 0.0625 = 0.6875 of the bar.
            temp_var += milestoneTarget[x].z;
        }
        setKeys();
        setScore();

        StartCoroutine(changeIntVal(PlayerPrefs.GetInt("TotalScore"), ScoreHUD, ""));
        StartCoroutine(changeIntVal(KeysHandler.Instance.getKeys(), KeysHUDText, ""));
        StartCoroutine(changeProgressBar(temp_var * 0.0625f, XP_HUD));

        for (int x = 0; x < milestoneXP.Length; x++)
        {
            StartCoroutine(changeIntVal((int)milestoneTarget[x].y, keyText[x], ""));
            StartCoroutine(changeProgressBar(milestoneTarget[x].z, milestoneXP[x]));
        }

        updateCollect10kStars();
        updateCollect5kBoost();
        updateCollect5kfreeze();
        updatePlay100Time();
        updateRefule10Time();
        updateRefule20Time();
        updateTravel1000k();
        updateWelcm10Th();
        updateWelcm5Th();
        updateTravel10k();
    }



    void Update()
    {
        // close_pop_up can run with no pop-up showing; it just scales the pop-up to zero and
        // clears isPopUpOpen.
        if (Input.GetMouseButtonDown(0))
        {
            if (EventSystem.current.currentSelectedGameObject != null)
            {
                // Clicks on a selected Text or Image close the pop-up only when that object's tag
                // is "keys"; any other click closes it.
                if (EventSystem.current.currentSelectedGameObject.GetComponent<Text>() != null || EventSystem.current.currentSelectedGameObject.GetComponent<Image>() != null)
                {
                    if (EventSystem.current.currentSelectedGameObject.tag == "keys")
                    {
                        close_pop_up();
                    }
                }
                else
                {
                    close_pop_up();
                }
            }
            else
            {
                close_pop_up();
            }
        }
    }

    /// <summary>
    /// Advances the field timer by frame time and wraps it to 0 once past 2 seconds; the coroutines
    /// below use their own local timer.
    /// </summary>
    void shakeKeys()
    {
        timer += Time.deltaTime;
        if (timer > 2f)
        {
            timer = 0;
        }
    }

    #region ---< button functions >---

    public void open_Pop_Up(int arg0)
    {

        // A completed milestone is claimed at once: the reward goes to KeysHandler, the HUD counts
        // up to the new total, and the taken flag keeps the key hidden on later visits.
        if (milestoneTarget[arg0].z >= 1)
        {
            KeysHandler.Instance.setKeys((int)milestoneTarget[arg0].y);
            StartCoroutine(changeIntVal(KeysHandler.Instance.getKeys(), KeysHUDText, ""));
            GetComponent<MilestoneTask>().setKeysTakenStatus(arg0);
            KeysHUDParent.GetComponent<Animator>().SetTrigger("update_key");
            Key[arg0].SetActive(false);
        }
        else
        {
            // Switching from one open pop-up to another closes it first and reopens it after 0.5
            // seconds, the length of the closing tween; Invoke cannot pass arguments, so the index
            // waits in temp_keys0.
            if (isPopUpOpen)
            {
                close_pop_up();
                temp_keys0 = arg0;
                Invoke("open_Pop_up_", 0.5f);
            }
            else
            {
                isPopUpOpen = true;
                (popUpKeys).GetComponent<Text>().text = "" + (int)milestoneTarget[arg0].y;
                iTween.ScaleTo(popUp, new Vector3(1f, 1f, 1f), 0.5f);
            }
        }
    }

    void open_Pop_up_()
    {
        isPopUpOpen = true;
        (popUpKeys).GetComponent<Text>().text = "" + (int)milestoneTarget[temp_keys0].y;
        iTween.ScaleTo(popUp, new Vector3(1f, 1f, 1f), 0.5f);
    }

    void close_pop_up()
    {
        iTween.ScaleTo(popUp, new Vector3(0f, 0f, 0f), 0.5f);
        isPopUpOpen = false;
    }

    public void open_menu_screen()
    {
        Application.LoadLevel("Menu");
    }

    public void startGame()
    {
        Application.LoadLevel("Selection");
    }

    #endregion

    #region --< CoRoutines >---

    void setKeys()
    {
        keysHUD.text = "" + KeysHandler.Instance.getKeys();
    }

    void setScore()
    {
        scoreHUD.text = "" + PlayerPrefs.GetInt("TotalScore");
    }

    /// <summary>
    /// Counts the text from 0 to target over duration; for a target of 300 at 0.75 s, progress is
    /// 0.5 and 150 is shown. The loop ends before progress reaches 1, so the last line writes the
    /// exact target.
    /// </summary>
    IEnumerator changeIntVal(int target, GameObject arg0, string str0)
    {
        int start = 0;
        float timer = 0;
        while (timer < duration)
        {
            float progress = timer / duration;
            (arg0).GetComponent<Text>().text = str0 + (int)Mathf.Lerp(start, (float)target, progress);
            yield return null;
            // Time is added after the yield, so the first frame shows the start value;
            // Time.deltaTime is scaled, so a timeScale of 0 would hold the count.
            timer += Time.deltaTime;
        }
        (arg0).GetComponent<Text>().text = str0 + target;
    }

    /// <summary>
    /// Same timing as changeIntVal, easing an Image fillAmount from 0 to target.
    /// </summary>
    IEnumerator changeProgressBar(float target, GameObject arg0)
    {
        int start = 0;
        float timer = 0;
        while (timer < duration)
        {
            float progress = timer / duration;
            (arg0).GetComponent<Image>().fillAmount = Mathf.Lerp(start, target, progress);
            yield return null;
            timer += Time.deltaTime;
        }
        (arg0).GetComponent<Image>().fillAmount = target;
    }

    #endregion

    #region -< update task values >-

    /// <summary>
    /// Each label shows goal minus counter, e.g. 5000 − 4200 boosters gives "Collect 800 Speed
    /// Boosters"; a result of zero or less shows "Done...!".
    /// </summary>
    void updateCollect5kBoost()
    {
        int temp_val = 5000 - MilestoneTaskHandler.Instance.getSpeedBoosterCollected();
        if (temp_val <= 0)
        {
            temp_val = 0;
            collect5kBoost.GetComponent<Text>().text = "Done...!";
        }
        else
        {
            collect5kBoost.GetComponent<Text>().text = "Collect " + temp_val + " Speed Boosters";
        }
    }

    void updateCollect10kStars()
    {
        int temp_val = 10000 - MilestoneTaskHandler.Instance.getCoinsCollected();
        if (temp_val <= 0)
        {
            temp_val = 0;
            collect10kStars.GetComponent<Text>().text = "Done...!";
        }
        else
        {
            collect10kStars.GetComponent<Text>().text = "Collect " + temp_val + " Stars";
        }
    }

    void updateCollect5kfreeze()
    {
        int temp_val = 5000 - MilestoneTaskHandler.Instance.getTimeFreezeCollected();
        if (temp_val <= 0)
        {
            temp_val = 0;
            collect5kfreeze.GetComponent<Text>().text = "Done...!";
        }
        else
        {
            collect5kfreeze.GetComponent<Text>().text = "Collect " + temp_val + " Freezers";
        }
    }

    void updateWelcm5Th()
    {
        int temp_val = 5 - MilestoneTaskHandler.Instance.getNumberOfDaysPlayed_5();
        if (temp_val <= 0)
        {
            temp_val = 0;
            welcm5Th.GetComponent<Text>().text = "Done...!";
        }
        else
        {
            welcm5Th.GetComponent<Text>().text = "Play " + temp_val + " Days regularly";
        }
    }

    void updateWelcm10Th()
    {
        int temp_val = 10 - MilestoneTaskHandler.Instance.getNumberOfDaysPlayed_10();
        if (temp_val <= 0)
        {
            temp_val = 0;
            welcm10Th.GetComponent<Text>().text = "Done...!";
        }
        else
        {
            welcm10Th.GetComponent<Text>().text = "Play " + temp_val + " Days regularly";
        }
    }

    void updatePlay100Time()
    {
        // The goal here is 500 plays, the same threshold Task_7 uses.
        int temp_val = 500 - MilestoneTaskHandler.Instance.getsetNumbersOfTimesPlayed();
        if (temp_val <= 0)
        {
            temp_val = 0;
            Play100Time.GetComponent<Text>().text = "Done...!";
        }
        else
        {
            Play100Time.GetComponent<Text>().text = "Play " + temp_val + " Times";
        }
    }

    void updateRefule10Time()
    {
        int temp_val = 10 - MilestoneTaskHandler.Instance.getNumberOfRefilled();
        if (temp_val <= 0)
        {
            temp_val = 0;
            Refule10Time.GetComponent<Text>().text = "Done...!";
        }
        else
        {
            Refule10Time.GetComponent<Text>().text = "Refuel " + temp_val + " Times";
        }
    }

    void updateRefule20Time()
    {
        // Shares the refill counter with the 10-refuel label, so both count down together.
        int temp_val = 20 - MilestoneTaskHandler.Instance.getNumberOfRefilled();
        if (temp_val <= 0)
        {
            temp_val = 0;
            Refule20Time.GetComponent<Text>().text = "Done...!";
        }
        else
        {
            Refule20Time.GetComponent<Text>().text = "Refuel " + temp_val + " Times";
        }
    }

    void updateTravel1000k()
    {
        // The goal is 100000 m, matching Task_9; the 10000 m label below reads the same distance
        // counter.
        int temp_val = 100000 - MilestoneTaskHandler.Instance.getDistanceTravelled();
        if (temp_val <= 0)
        {
            temp_val = 0;
            Travel1000k.GetComponent<Text>().text = "Done...!";
        }
        else
        {
            Travel1000k.GetComponent<Text>().text = "Travel " + temp_val + "m";
        }
    }

    void updateTravel10k()
    {
        int temp_val = 10000 - MilestoneTaskHandler.Instance.getDistanceTravelled();
        if (temp_val <= 0)
        {
            temp_val = 0;
            Travel10k.GetComponent<Text>().text = "Done...!";
        }
        else
        {
            Travel10k.GetComponent<Text>().text = "Travel " + temp_val + "m";
        }
    }

    #endregion
}
