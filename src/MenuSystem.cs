/*
 * Prepares the start menu: keeps the screen awake, seeds the volume and music prefs and
 * initialises the unlock SDK. When not already logged in, it requests the SDK's login after a 0.2
 * second delay. The play button loads the Milestone scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuSystem : MonoBehaviour
{
    public GameObject obj_panel;             // Panel That contain all Generals Settings

    public static int int_Volume;
    public static int int_Music;


    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        set_On_Off_Controls();

        UnLockSDKController.InitUnLockSDKController();

        if (!UnLockSDKController.Instance.is_OnLinkLogin)
        {
            StartCoroutine(LoginCoroutine());
        }
    }

    IEnumerator LoginCoroutine() {

        yield return new WaitForSeconds(0.2f);

        UnLockSDKController.Instance.CallOneLinkAdsLogin(UnLockSDKController.GAMENAME);
    }


    #region ---< Methods >---

    void set_On_Off_Controls()
    {
        int_Volume = PlayerPrefs.GetInt("int_Volume");
        int_Music = PlayerPrefs.GetInt("int_Music");

        // A missing key reads as 0 and is turned into 1, so a stored 0 never survives this method;
        // the two values are static, so other scripts can read them without a reference.
        if (int_Volume == 0)
        {
            int_Volume = 1;
            PlayerPrefs.SetInt("int_Volume", int_Volume);
        }

        if (int_Music == 0)
        {
            int_Music = 1;
            PlayerPrefs.SetInt("int_Music", int_Music);
        }
    }

    public void btn_Play_Clicked() //Play Btn Clicked
    {
        Application.LoadLevel("Milestone");
    }

    #endregion
}
