/*
 * Runs a car-picking screen. It shows the key and money balances, enlarges one car at a time, and
 * offers either a buy panel or a play button for that car. Ownership is a PlayerPrefs flag per car
 * index, and tempCarHUD holds the index now shown; carSelected, both unlock methods and startGame
 * all act on that index. Start must run setCarStatus before restoring the last pick so that the
 * first-launch flags exist. Rewarded keys come in through UnLockSDKController.addKeyAction, which
 * is subscribed in Start and removed in OnDestroy so the singleton drops its reference to a
 * destroyed screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class MySelectionController : MonoBehaviour, SaveByVideoInteface {


    public GameObject CarCountText;
    public GameObject CarSeleted;
    public GameObject moneyYouHave;
    public GameObject keysYouHave;
   
    public GameObject BuyParentHUD;
    public GameObject PlayBtnHud;

    public GameObject buyByKeysText;
    public GameObject buyByMoneyText;


    public GameObject askForKeysHUD;
    public GameObject askForMoneyHUD;

    public GameObject NoAds;
    public GameObject NoChanceLeft;

    /// <summary>
    /// RewardPlayer sets this key to 1; from then on showAds shows the NoChanceLeft panel instead
    /// of recording a reward choice, and nothing in this class sets it back to 0.
    /// </summary>
    public static string NO_CHANCE_LEFT = "NO_CHANCE_LEFT";

    /// <summary>
    /// Both arrays are indexed by car index; setCarStatus touches indices 0 to 98, so tickHUD needs
    /// at least 99 entries.
    /// </summary>
    public GameObject[] Cars_;
    public GameObject[] tickHUD;

    public BuyHitPop buyHitPop;

    /// <summary>
    /// Index of the car currently enlarged and acted on by the buy and play buttons; starts at 0.
    /// </summary>
    int tempCarHUD = 0;
    private GameObject myObj;
    /// <summary>
    /// Seconds for the three-argument counting animation; the four-argument overload uses a third
    /// of it, 0.5 s.
    /// </summary>
    float duration = 1.5f;

    /// <summary>
    /// Prefix for per-car ownership keys: "CAR_SELECTED" plus the index, holding 1 when owned and 0
    /// when locked.
    /// </summary>
    public static string CAR_SELECTED = "CAR_SELECTED";
    string FIRST_TIME_SELECTION = "FIRST_TIME_SELECTION";
    string LAST_TIME_CAR_SELECTED = "LAST_TIME_CAR_SELECTED";


    void Start()
    {
        // -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen awake on this scene.
        Screen.sleepTimeout = -1;

        myObj = GameObject.FindGameObjectWithTag("Google");

        keysYouHave.GetComponent<UnityEngine.UI.Text>().text = "" + KeysHandler.Instance.getKeys();
        moneyYouHave.GetComponent<UnityEngine.UI.Text>().text = "" + KeysHandler.Instance.getMoney();
       
        setCarStatus();

        // Reads 0 if no car was ever saved, so on first launch car 0 is selected twice: once
        // inside setCarStatus and again here.
        int tempVal = PlayerPrefs.GetInt(LAST_TIME_CAR_SELECTED);
        carSelected(tempVal);
        Debug.Log("carSelected :" + tempVal);


        UnLockSDKController.Instance.addKeyAction += addKey;

       
    }

    void OnDestroy()
    {
        UnLockSDKController.Instance.addKeyAction -= addKey;
    }

    // Update is called once per frame

    void Update()
    {
      // Closes the ask-for-keys and ask-for-money panels on a click when nothing is selected, or
      // when the selected object has neither a Text nor an Image.
      if (Input.GetMouseButtonDown(0))
        {
            if (EventSystem.current.currentSelectedGameObject != null)
            {
                if (EventSystem.current.currentSelectedGameObject.GetComponent<UnityEngine.UI.Text>() != null || EventSystem.current.currentSelectedGameObject.GetComponent<UnityEngine.UI.Image>() != null)
                {

                    if (EventSystem.current.tag == "keys")
                    {

                    }
                }
                else
                {
                    closeHUD();
                }
            }
            else
            {
                closeHUD();
            }
        }
       
    }



    /// <summary>
    /// Returns the previous car to scale 1 and grows the new one to 1.5 over 0.5 s, then refreshes
    /// prices and buy/play state and swaps the large preview; arg0 must be a valid Cars_ index.
    /// </summary>
    public void carSelected(int arg0)
    {

        iTween.ScaleTo(Cars_[tempCarHUD], new Vector3(1, 1, 1), 0.5f);
        iTween.ScaleTo(Cars_[arg0], new Vector3(1.5f, 1.5f, 1.5f), 0.5f);
        tempCarHUD = arg0;
        updatePurchaseValues();
        zoomInCarHUD();

    }


    public void showGetMoreKeysHUD()
    {
        iTween.ScaleTo(askForKeysHUD, new Vector3(1f, 1f, 1f), 0.5f);
    }

    public void showGetMoreDollarHUD()
    {
		iTween.ScaleTo(askForMoneyHUD,new Vector3(1f,1f,1f),0.5f);
    }


    public void unlockViaKeys()
    {
        // Price tier by index: cars 0 to 54 cost 10 keys, so index 54 costs 10 and index 55 costs
        // 20.
        if (tempCarHUD < 55)
        {
            if (KeysHandler.Instance.getKeys() >= 10)
            {
                // The ownership flag is written before the keys are spent; the balance text then
                // counts from 10 up to the new total, and updatePurchaseValues swaps the buy panel
                // for the play button.
                PlayerPrefs.SetInt(CAR_SELECTED + tempCarHUD, 1);
                KeysHandler.Instance.setKeys(-10);
                StartCoroutine(changeIntVal(KeysHandler.Instance.getKeys(), keysYouHave, ""));
                tickHUD[tempCarHUD].SetActive(true);
                updatePurchaseValues();
                buyHitPop.Show(1);
            }
            else
            {
                buyHitPop.Show(2);
            }
        }
        else
        {
            if (KeysHandler.Instance.getKeys() >= 20)
            {
                PlayerPrefs.SetInt(CAR_SELECTED + tempCarHUD, 1);
                KeysHandler.Instance.setKeys(-20);
                StartCoroutine(changeIntVal(KeysHandler.Instance.getKeys(), keysYouHave, ""));
                tickHUD[tempCarHUD].SetActive(true);
                updatePurchaseValues();
                buyHitPop.Show(1);
            }
            else
            {
                buyHitPop.Show(2);
            }
        }
    }

    /// <summary>
    /// Same tiers in money: 1000 below index 55, 1500 from 55 up. Buy controls are only scaled in
    /// for locked cars, through updatePurchaseValues.
    /// </summary>
    public void unlockViaMoney()
    {
        if (tempCarHUD < 55)
        {
            if (KeysHandler.Instance.getMoney() >= 1000)
            {
                KeysHandler.Instance.setMoney(-1000);
                PlayerPrefs.SetInt(CAR_SELECTED + tempCarHUD, 1);
                StartCoroutine(changeIntVal(KeysHandler.Instance.getMoney(), moneyYouHave, ""));
                tickHUD[tempCarHUD].SetActive(true);
                updatePurchaseValues();
                buyHitPop.Show(1);
            }
            else
            {
                // Show(3) is the money-short result, where the key path uses Show(2) and both
                // success paths use Show(1).
                buyHitPop.Show(3);
            }
        }
        else
        {
            if (KeysHandler.Instance.getMoney() >= 1500)
            {
                KeysHandler.Instance.setMoney(-1500);
                PlayerPrefs.SetInt(CAR_SELECTED + tempCarHUD, 1);
                StartCoroutine(changeIntVal(KeysHandler.Instance.getMoney(), moneyYouHave, ""));
                tickHUD[tempCarHUD].SetActive(true);
                updatePurchaseValues();
                buyHitPop.Show(1);
            }
            else
            {
                buyHitPop.Show(3);
            }
        }
    }




    /// <summary>
    /// Hands the shown car's sprite to the CarSelected singleton and saves its index so the next
    /// visit starts on it, then loads the "Game" scene. The play button is only visible for owned
    /// cars.
    /// </summary>
    public void startGame()
    {
        CarSelected.Instance.carSelectSprite =  Cars_[tempCarHUD].GetComponent<UnityEngine.UI.Image>().sprite;

        PlayerPrefs.SetInt(LAST_TIME_CAR_SELECTED, tempCarHUD);
      
        Application.LoadLevel("Game");

    }



    public void backPressed()
    {
        Application.LoadLevel("Milestone");
    }

    // PRIVATE FUNCTIONS

    private void setCarStatus()
    {
        // A missing FIRST_TIME_SELECTION key reads 0, so this branch runs once: it clears all 99
        // flags and ticks, then grants car 0.
        if (PlayerPrefs.GetInt(FIRST_TIME_SELECTION)==0)
        {
            PlayerPrefs.SetInt(FIRST_TIME_SELECTION, 1);
            
               for (int index = 0; index < 99; index++)
               {
                   PlayerPrefs.SetInt(CAR_SELECTED + index, 0);
                   tickHUD[index].SetActive(false);
               }
               PlayerPrefs.SetInt(CAR_SELECTED + "0", 1);
               carSelected(0);
        
        }
       else
       {
           // Flags other than 0 or 1 leave the tick in whatever state the scene set.
           for (int index = 0; index < 99; index++)
           {
               if (PlayerPrefs.GetInt(CAR_SELECTED + index) == 1)
               {
                   tickHUD[index].SetActive(true);
               }
               else if (PlayerPrefs.GetInt(CAR_SELECTED + index) == 0)
               {
                   tickHUD[index].SetActive(false);
               }
           }
       }
       // Car 0 is always shown as owned, whatever its stored flag says.
       tickHUD[0].SetActive(true);
    }

    /// <summary>
    /// The price labels count up from 10 to the tier price, and the buy panel or play button is
    /// shown from the current car's ownership flag.
    /// </summary>
    void updatePurchaseValues()
    {
        if (tempCarHUD < 55)
        {
            StartCoroutine(changeIntVal(10, buyByKeysText, ""));
            StartCoroutine(changeIntVal(1000, buyByMoneyText, ""));
        }
        else
        {
            StartCoroutine(changeIntVal(20, buyByKeysText, ""));
            StartCoroutine(changeIntVal(1500, buyByMoneyText, ""));
        }
        
        if (PlayerPrefs.GetInt(CAR_SELECTED + tempCarHUD) == 0)
        {
            iTween.ScaleTo(PlayBtnHud, new Vector3(0, 0, 0), 0.25f);
            iTween.ScaleTo(BuyParentHUD, new Vector3(1, 1, 1), 0.25f);
        }
        else
        {
            iTween.ScaleTo(BuyParentHUD, new Vector3(0, 0, 0), 0.25f);
            iTween.ScaleTo(PlayBtnHud, new Vector3(1, 1, 1), 0.25f);
           
        }
    }

    void closeHUD()
    {
        iTween.ScaleTo(askForKeysHUD, new Vector3(0, 0, 0), 0.5f);
        iTween.ScaleTo(askForMoneyHUD, new Vector3(0, 0, 0), 0.5f);

    }

    void setCarHUD()
    {
        CarSeleted.GetComponent<UnityEngine.UI.Image>().sprite = Cars_[tempCarHUD].GetComponent<UnityEngine.UI.Image>().sprite;
        zoomOutCarHUD();
    }

    /// <summary>
    /// The preview shrinks over 0.25 s, and setCarHUD runs after the same 0.25 s, so the sprite is
    /// swapped while hidden. Invoke finds the method by its string name, so renaming setCarHUD
    /// breaks this without a compile error.
    /// </summary>
    void zoomInCarHUD()
    {
        iTween.ScaleTo(CarSeleted, new Vector3(0, 0, 0), 0.25f);
        Invoke("setCarHUD", 0.25f);
        
    }
    void zoomOutCarHUD()
    {
        // Shown as 1-based: index 4 displays "5".
        CarCountText.GetComponent<UnityEngine.UI.Text>().text = "" + (tempCarHUD+1);
        iTween.ScaleTo(CarSeleted, new Vector3(1, 1, 1), 0.25f);
    }

    /// <summary>
    /// Each frame the text is a linear step from 10 to target. For example, with target 1000 at
    /// 0.75 s of 1.5 s it shows 10 + 990 × 0.5 = 505. The loop stops before progress reaches 1, so
    /// the last line writes the exact target.
    /// </summary>
    IEnumerator changeIntVal(int target, GameObject arg0, string str0)
    {
        int start = 10;
        float timer = 0;
        while (timer < duration)
        {
            float progress = timer / duration;
            arg0.GetComponent<UnityEngine.UI.Text>().text = str0 + (int)Mathf.Lerp(start, target, progress);
            yield return null;
            timer += Time.deltaTime;
        }
        arg0.GetComponent<UnityEngine.UI.Text>().text = str0 + target;
    }

    /// <summary>
    /// Counts from a given start value instead of 10, over 0.5 s; addKey uses it to animate from
    /// the old balance.
    /// </summary>
    IEnumerator changeIntVal(int target, GameObject arg0, string str0, int defaultValue)
    {
        int start = defaultValue;
        float currentDuration = duration / 3;
        float timer = 0;
        while (timer < currentDuration)
        {
            float progress = timer / currentDuration;
            arg0.GetComponent<UnityEngine.UI.Text>().text = str0 + (int)Mathf.Lerp(start, target, progress);
            yield return null;
            timer += Time.deltaTime;
        }
        arg0.GetComponent<UnityEngine.UI.Text>().text = str0 + target;
    }


    /// <summary>
    /// Only records which reward to give: 1 means keys and 2 means money, and any other value
    /// leaves rewardWhat unchanged. The panels close in every case.
    /// </summary>
    public void showAds(int arg0)
    {
        if (PlayerPrefs.GetInt(NO_CHANCE_LEFT) == 0)
        {
            if (arg0 == 1)
            {
                rewardWhat = REWARD_WHAT.KEYS;
            }
            else if (arg0 == 2)
            {
                rewardWhat = REWARD_WHAT.MONEY;
            }
        }
        else
        {
            showNoChanceLeft();
        }
        closeHUD();
    }
    

    /// <summary>
    /// Marks the single chance as used before granting 5 keys or 100 money. If showAds never set
    /// rewardWhat, it is still KEYS, the enum's default first value.
    /// </summary>
    public void RewardPlayer()
    {
        Debug.Log("Rewarded");
        PlayerPrefs.SetInt(NO_CHANCE_LEFT, 1);
        if (rewardWhat == REWARD_WHAT.KEYS)
        {
            KeysHandler.Instance.setKeys(5);
            StartCoroutine(changeIntVal(KeysHandler.Instance.getKeys(), keysYouHave, ""));

        }


        if (rewardWhat == REWARD_WHAT.MONEY)
        {
            KeysHandler.Instance.setMoney(100);
            StartCoroutine(changeIntVal(KeysHandler.Instance.getMoney(), moneyYouHave, ""));
        }
    }
    public enum REWARD_WHAT
    {
        KEYS,MONEY
    }

    REWARD_WHAT rewardWhat;

    public void Refilled()
    {

    }


    public void AdsSkipped()
    {
    }

    public void NoAdsFound()
    {
        iTween.ScaleTo(NoAds, new Vector3(1, 1, 1), 0.5f);
        Debug.Log("No Ads Found");
        // Invoke by name closes the panel 2 s later, the same pattern used by showNoChanceLeft.
        Invoke("closeNoAdsFound", 2f);
    }

    void closeNoAdsFound()
    {
        iTween.ScaleTo(NoAds, new Vector3(0, 0, 0), 0.5f);
    }

    void showNoChanceLeft()
    {
        iTween.ScaleTo(NoChanceLeft, new Vector3(1, 1, 1), 0.5f);
        Debug.Log("No Chance Left");
        Invoke("closeNoChanceLeft", 2f);
    }

    void closeNoChanceLeft()
    {
        iTween.ScaleTo(NoChanceLeft, new Vector3(0, 0, 0), 0.5f);
    }

    public void WatchVideoGetKey()
    {
        // Keys are added on this screen only through addKey, which Start subscribed to
        // UnLockSDKController.addKeyAction.
        UnLockSDKController.Instance.ShowRewardVideoAds("20033_getkeys_rewardedvideo", 3.ToString());
    }

    void addKey(int count)
    {
        // The balance is captured before adding, so the text counts from the old value: 12 keys
        // plus 3 animates from 12 to 15.
        int temp = KeysHandler.Instance.getKeys();

        KeysHandler.Instance.setKeys(count);

        StartCoroutine(changeIntVal(KeysHandler.Instance.getKeys(), keysYouHave, "", temp));
    }




  
}
