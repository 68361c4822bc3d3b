/*
 * Runs a single play session on the player object: distance, pickups, tutorial prompts at help
 * corners, a power-up timer, and the crash that ends the run. Static fields such as ispower,
 * ispowerBolt and tempspeed hold state across the class's methods, while Plyer_Control.turnSpeed
 * and BgScroller.bgsped are static fields on other classes that this code writes. Start raises
 * GameCount, loads TotalScore and Best, and sets Time.timeScale to 0. The first Border hit saves
 * the score, best, distance and play count, shows the game-over screen, reports the stage, and
 * picks an ad through the shared CountPlayTimes counter.
 */
using UnityEngine;
using System.Collections;

public class PathDynamic : MonoBehaviour {
	public GameObject Collide_Partical;
    public GameObject gameOver;
    public GameObject CurrentScore;
    public GameObject BestScore;
	public GameObject MenuSound;
	public GameObject collisionsound;
	public GameObject timer;
	public GameObject FillImage;
	/// <summary>
	/// True while a slow or a boost power-up is running; Update clears both when the fill image
	/// reaches 1.
	/// </summary>
	public static bool ispower=false;
    public static bool ispowerBolt = false;
	public GameObject PowerCorner1;
	public GameObject PowerCorner2;
	public GameObject PlusFive;
	public GameObject TapToTurn;
    public GameObject Awesome;
    public GameObject Gotit;
    public GameObject GiftParticle;
    public GameObject Thumb;
    public GameObject pause;
	private int Best;
    /// <summary>
    /// Incremented on each help-corner entry and read by the tutorial prompts: below 2 the run
    /// stops for a tap hint, 2 on exit records the time, 5 on exit shows Awesome, and above 10 lets
    /// Gotit appear.
    /// </summary>
    public int count;
    private int CarUnlockCount=1;
    /// <summary>
    /// Time.time taken on leaving a help corner when count is 2; Start resets it to 0.
    /// </summary>
    public static float time;
	/// <summary>
	/// Turn speed saved when a power-up starts and restored when the timer fills.
	/// </summary>
	public static float tempspeed;
    /// <summary>
    /// Stays true until the first crash, which lets that crash run the game-over steps exactly
    /// once.
    /// </summary>
    private bool flag = true;
    public static int TotalScore;
    public GameObject dailyChallenge;
    bool isHeadStartOn;
    public static int headStartDistance;
	void Start () {

        // This local count is the saved game count; it shadows the count field, which Start leaves
        // untouched.
        int count = PlayerPrefs.GetInt("GameCount");
        TotalScore = PlayerPrefs.GetInt("TotalScore");
        count++;
        PlayerPrefs.SetInt("GameCount", count);
		time = 0f;
		Time.timeScale = 0f;

		Best=PlayerPrefs.GetInt("Best");
		headStart();
       Plyer_Control.IsGameon = true;
       Plyer_Control.IsbuttonTouch = false;
	}

    void headStart()
    {
        
    }

    float tempD_travelled;
	void Update () {

        if (Plyer_Control.IsGameon)
        {
            // Accumulates scaled seconds and shows them as meters, truncated: 12.7 shows "12m".
            // Nothing accrues while timeScale is 0.
            tempD_travelled += Time.deltaTime;
            int tempD_travelled_i = (int)tempD_travelled;
            
            GetComponent<Plyer_Control>().distance.GetComponent<UnityEngine.UI.Text>().text = "" + tempD_travelled_i + "m";
            dailyChallenge.GetComponent<DailyChallenges_>().updateMetersTravelled(tempD_travelled_i);
        }

		if (ispower || ispowerBolt) {
			// Grows 0.1 per scaled second, so a full bar takes about 10 s; reaching 1 restores the
			// saved turn speed, sets timeScale to 1, and resets the fill and both power flags.
			FillImage.GetComponent<UnityEngine.UI.Image>().fillAmount+=Time.deltaTime*.1f;
		}
		if (FillImage.GetComponent<UnityEngine.UI.Image>().fillAmount >= 1f) {
			timer.SetActive(false);
			Plyer_Control.turnSpeed = tempspeed;
            tempspeed = 0;
			Time.timeScale = 1f;
            FillImage.GetComponent<UnityEngine.UI.Image>().fillAmount = 0;
            ispower = false;
            ispowerBolt = false;
            GetComponent<Path_Maker>().power = false;
		}

        // Example: with count at 11 and more than 10 s since time was set, Gotit appears and both
        // the turn speed and the background scroll are set to 0.
        if ((Time.time - time > 10 && count > 10))
        {
            Gotit.SetActive(true);
            Plyer_Control.turnSpeed = 0;
            BgScroller.bgsped = 0;
        }

        CurrentScore.GetComponent<UnityEngine.UI.Text>().text = "" + gameObject.GetComponent<Plyer_Control>().ScoreCount;
        
	}
    

    /// <summary>
    /// The count checks here see the value already raised by OnTriggerEnter2D; if count starts at
    /// 0, leaving the second help corner sees 2.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "VerticalCollider1")
        {
            gameObject.GetComponent<Path_Maker>().CreatePath(2);
        }

        if (other.tag == "CornerHelp1" || other.tag == "CornerHelp2")
        {
            if (count == 5)
            {
                Awesome.SetActive(true);
            }
            if (count == 2)
            {
                time = Time.time;
            }
        }
        
    }
    
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Gift")
        {
            // Switching the particle off and then on restarts it for each gift.
            GiftParticle.SetActive(false);
            GiftParticle.SetActive(true);
			GetComponent<Plyer_Control>().ScoreCount+=5;
			GameObject t= (GameObject)Instantiate(PlusFive);
			t.transform.localPosition=other.gameObject.transform.localPosition;
            dailyChallenge.GetComponent<DailyChallenges_>().updateCoinsTaken();
            Destroy(other.gameObject);
        }

		else if(other.tag=="Slow")
		{
			Destroy(other.gameObject);
            // Example: turnSpeed 4 becomes 2 and bgsped 1, with 4 kept in tempspeed.
            tempspeed = Plyer_Control.turnSpeed = Plyer_Control.turnSpeed;
            Plyer_Control.turnSpeed /= 2;
            BgScroller.bgsped = Plyer_Control.turnSpeed / 2;
            timer.SetActive(true);
            dailyChallenge.GetComponent<DailyChallenges_>().updateFreezer();
      
			ispower=true;
		}
        else if (other.tag == "PowerRed")
        {
            
            Destroy(other.gameObject);
            tempspeed = Plyer_Control.turnSpeed = Plyer_Control.turnSpeed;
            timer.SetActive(true);
            ispowerBolt = true;
            // The boost multiplies twice for the background: turnSpeed 4 becomes 6, and bgsped
            // becomes 6 × 1.5 = 9.
            Plyer_Control.turnSpeed *= 1.5f;
            BgScroller.bgsped = Plyer_Control.turnSpeed * 1.5f;
            dailyChallenge.GetComponent<DailyChallenges_>().updateBoosterTaken();
        }

        else if (other.tag == "Corner1" && ispowerBolt)
        {
            // While boosted, corners turn the player automatically and each corner adds 1 to the
            // score.
            Plyer_Control.TriggerRight = true;
            Plyer_Control.TriggerUp = false;
		    GetComponent<Plyer_Control>().ScoreCount+=1;
        }
        else if (other.tag == "Corner2" && ispowerBolt)
        {
            Plyer_Control.TriggerRight = false;
            Plyer_Control.TriggerUp = true;
		    GetComponent<Plyer_Control>().ScoreCount+=1;
        }

        else if (other.tag == "CornerHelp2" || other.tag == "CornerHelp1")
        {
           
            // The first two help corners stop the player and show the thumb and the tap hint at
            // mirrored positions; count rises on every entry.
            if(count<2)
            {
                GetComponent<Light>().enabled = false;
                Thumb.SetActive(true);                 
                Plyer_Control.turnSpeed = 0;
                BgScroller.bgsped = 0;
                TapToTurn.SetActive(true);
                Awesome.SetActive(false);
                if (other.tag == "CornerHelp1")
                {
                    TapToTurn.GetComponent<RectTransform>().localPosition = new Vector2(-50, -100);
                }
                else
                {
                    TapToTurn.GetComponent<RectTransform>().localPosition = new Vector2(50, 100);
                }
                
            }
            count++;
        }
		// flag is cleared by the first crash, so a second border in the same run changes nothing.
		if (other.tag == "Border" && flag) {
			Collide_Partical.SetActive(true);
			if(MenuSystem.int_Volume == 1){GameObject.FindGameObjectWithTag("audio_Collide").GetComponent<AudioSource>().Play();}
            // Died only goes from 0 to 1, so it records whether the player has ever crashed, not
            // how many times.
            int died = PlayerPrefs.GetInt("Died");
            if (died == 0)
            {
                died++;
                PlayerPrefs.SetInt("Died", died);
            }
            Plyer_Control.IsGameon = false;  
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            CurrentScore.GetComponent<UnityEngine.UI.Text>().text = "" + gameObject.GetComponent<Plyer_Control>().ScoreCount;
            // The run's score is added to the saved lifetime total once, since flag gates this
            // block.
            TotalScore += gameObject.GetComponent<Plyer_Control>().ScoreCount;
            PlayerPrefs.SetInt("TotalScore", TotalScore);
            if (gameObject.GetComponent<Plyer_Control>().ScoreCount > Best)
            {
                Best = gameObject.GetComponent<Plyer_Control>().ScoreCount;
                PlayerPrefs.SetInt("Best", Best);
            }
            BestScore.GetComponent<UnityEngine.UI.Text>().text = "" + Best;
            // Adds the truncated distance to the milestone total.
            MilestoneTaskHandler.Instance.setDistanceTravelled((int)tempD_travelled);
            enableGameOverCanvas();
            pause.SetActive(false);
        }
    }

    void enableGameOverCanvas()
    {
        if (flag)
        {
            flag = false;
            gameOver.SetActive(true);
            GetComponent<Plyer_Control>().Score.SetActive(false);
            GetComponent<Plyer_Control>().distance.SetActive(false);
            // Adds 1 to the games-played milestone once per run, because flag is cleared just
            // before.
            MilestoneTaskHandler.Instance.setNumbersOfTimesPlayed(1);
            Debug.Log("Game Over");


            //gamename|A|B|C，A为第几关，B为关卡名，C为分数
            string A = "1";
            string B = "第1关";
            // The report joins GAMENAME, A, B and C with "|"; C is the stored best score, or 1 if
            // none is stored.
            string C = PlayerPrefs.GetInt("Best", 1).ToString();
            string xmlStr = UnLockSDKController.GAMENAME + "|" + A + "|" + B + "|" + C;
            UnLockSDKController.Instance.PassStageReport(xmlStr);


            ShowGameOverAds();
        }
    }



    /// <summary>
    /// Same alternation as ShowGameOverAds, after a 0.2 s real-time wait.
    /// </summary>
    IEnumerator ShowAdsCoroutine()
    {
        yield return new WaitForSeconds(0.2f);

        UnLockSDKController.Instance.CountPlayTimes++;

        if (UnLockSDKController.Instance.CountPlayTimes == 1)
        {
            UnLockSDKController.Instance.ShowIntAds("20033_mission_end_interstitialspic", 1.ToString());
        }
        else
        {
            UnLockSDKController.Instance.CountPlayTimes = 0;
            UnLockSDKController.Instance.ShowVideoAds("20033_mission_end_interstitialsvideo", 2.ToString());
        }


    }

    void ShowGameOverAds()
    {
        UnLockSDKController.Instance.CountPlayTimes++;
        Debug.Log("=====>>" + UnLockSDKController.Instance.CountPlayTimes);

        // Starting from 0, the counter gives 1, which shows a picture interstitial; the next call
        // gives 2, which shows a video and resets the counter to 0. Game overs therefore alternate
        // between the two, with the count shared through the SDK singleton.
        if (UnLockSDKController.Instance.CountPlayTimes == 1)
        {
            UnLockSDKController.Instance.ShowIntAds("20033_mission_end_interstitialspic", 1.ToString());
        }
        else
        {
            UnLockSDKController.Instance.CountPlayTimes = 0;
            UnLockSDKController.Instance.ShowVideoAds("20033_mission_end_interstitialsvideo", 2.ToString());
        }
    }

   

}
