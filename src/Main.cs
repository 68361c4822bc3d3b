/*
 * Drives the title menu: a two-step tap intro, the settings and exit panels, music and sound
 * toggles, and the fade into car selection. Sound and music on/off are kept in PlayerPrefs as
 * "IsSound" and "Ismusic", where 0 means on, and each button handler reads "IsSound" fresh and
 * plays the click only when it is 0. buttonTouch gates the tap intro and is false while the
 * settings or exit panel is open, so taps on those panels don't advance touchCount. onPlay, fadeIn
 * and LevelLoad chain through Invoke: show the transition, start the fade, then load after 0.35
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Main : MonoBehaviour
{

    public GameObject Player;
    public GameObject gameName, play;
    public GameObject SettingMenu, ExitCan;
    public GameObject GameSound, MenuSound;
	public GameObject Music,Sound;
	public GameObject SettingCanvas;
	public GameObject Transition;
	public GameObject soundCredit;

	public GameObject soundCreditPanel;


	/// <summary>
	/// Counts ended taps while buttonTouch is true; only the values 1 and 2 trigger anything, so
	/// later taps just play the click.
	/// </summary>
	private int touchCount=0;
	private bool SetOnOff;
	private int Best;
	private bool buttonTouch = true;
	private int IsSound;
    private int Ismusic;
    public Sprite[] musicText;
	public Sprite[] SoundText;
	public Sprite[] CarSprite;
	public GameObject[] trailParticle;


	// Use this for initialization
	void Start ()
	{
		// Nothing in this class assigns Ismusic or IsSound, so both prefs are written as 0 (on)
		// each time the menu starts, which matches the GameSound.Play call below.
		PlayerPrefs.SetInt("Ismusic",Ismusic);
		PlayerPrefs.SetInt("IsSound",IsSound);
		GameSound.GetComponent<AudioSource> ().GetComponent<AudioSource>().Play ();

		// The stored car index picks both the trail and the sprite; a missing key reads as 0, and
		// the index must fit both arrays.
		trailParticle[PlayerPrefs.GetInt("CarSelect")].SetActive(true);
		CarSelected.Instance.carSelectSprite = CarSprite[PlayerPrefs.GetInt("CarSelect")];
		UnLockSDKController.InitUnLockSDKController();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
		}
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch (0).phase == TouchPhase.Ended && buttonTouch) {
				touchCount = touchCount + 1;
				int IsSound = PlayerPrefs.GetInt ("IsSound");
				if (IsSound == 0) {
					MenuSound.GetComponent<AudioSource> ().GetComponent<AudioSource>().Play ();
				}
				if (touchCount == 1) {
					iTween.MoveTo (Player, new Vector3 (0, 50, 0), 70);
					iTween.MoveTo (gameName, new Vector3 (0, 0, 0), 5);

				}
				if (touchCount == 2) {
					iTween.MoveTo (gameName, new Vector3 (0, 50, 0), 5);
					iTween.MoveTo (play, Vector3.one * 100, 2.5f);
					SettingCanvas.GetComponent<Animator>().SetBool("IsAnimate",true);
					soundCredit.GetComponent<Animator>().SetBool("IsAnimate",true);
				}

			}
		}
	}
	public void onSetting()
	{
		int IsSound = PlayerPrefs.GetInt ("IsSound");
		if (IsSound == 0) {
			MenuSound.GetComponent<AudioSource> ().GetComponent<AudioSource>().Play ();
		}
		if (!SetOnOff) {
			iTween.ScaleTo (SettingMenu, new Vector3 (1, 1, 1), 0.5f);
			SetOnOff = true;
			buttonTouch = false;
		} else if(SetOnOff = true) {
			iTween.ScaleTo (SettingMenu, new Vector3 (0f, 1f, 1f), 0.5f);
			SetOnOff = false;
			buttonTouch = true;
		}

	}
	public void onPlay()
	{
		int IsSound = PlayerPrefs.GetInt ("IsSound");
		if (IsSound == 0) {
			MenuSound.GetComponent<AudioSource> ().GetComponent<AudioSource>().Play ();
		}
		Transition.SetActive (true);
		Invoke ("fadeIn", 0f);
	}
	public void onExit()
	{
		int IsSound = PlayerPrefs.GetInt ("IsSound");
		if (IsSound == 0) {
			MenuSound.GetComponent<AudioSource> ().GetComponent<AudioSource>().Play ();
		}
		iTween.ScaleTo (ExitCan, new Vector3 (0.2795885f, 0.2795885f, 0.2795885f), 0.5f);
		buttonTouch = false;
	}
	public void onYes()
	{
		int IsSound = PlayerPrefs.GetInt ("IsSound");
		if (IsSound == 0) {
			MenuSound.GetComponent<AudioSource> ().GetComponent<AudioSource>().Play ();
		}
		Application.Quit ();
	}
	public void onNo()
	{
		int IsSound = PlayerPrefs.GetInt ("IsSound");
		if (IsSound == 0) {
			MenuSound.GetComponent<AudioSource> ().GetComponent<AudioSource>().Play ();
		}
		iTween.ScaleTo (ExitCan, new Vector3 (0f, 0f, 0f), 0.5f);
		buttonTouch = true;
	}
	public void onMusic()
	{
		int IsSound = PlayerPrefs.GetInt ("IsSound");
		if (IsSound == 0) {
			MenuSound.GetComponent<AudioSource> ().GetComponent<AudioSource>().Play ();
		}
		// IsSound1 is read before the first branch writes the pref, so only one of the two
		// branches runs per call.
		int IsSound1 = PlayerPrefs.GetInt ("Ismusic");
		if (IsSound1 == 0) {
			GameSound.GetComponent<AudioSource> ().GetComponent<AudioSource>().Stop ();
            Music.GetComponent<Image>().sprite = musicText[1];
            PlayerPrefs.SetInt("Ismusic", 1);
		} 
		if (IsSound1 == 1) {
			GameSound.GetComponent<AudioSource> ().GetComponent<AudioSource>().Play ();
            Music.GetComponent<Image>().sprite = musicText[0];
            PlayerPrefs.SetInt("Ismusic", 0);
        }
	}
	public void onSound()
	{
		// The click plays in both branches, so it is heard even when sound is being switched off.
		int IsSound = PlayerPrefs.GetInt ("IsSound");
		if (IsSound == 0) {
			MenuSound.GetComponent<AudioSource> ().GetComponent<AudioSource>().Play ();
            Sound.GetComponent<Image>().sprite = SoundText[1];
			PlayerPrefs.SetInt ("IsSound", 1);
		} else if (IsSound == 1) {
			MenuSound.GetComponent<AudioSource> ().GetComponent<AudioSource>().Play ();
            Sound.GetComponent<Image>().sprite = SoundText[0];
            PlayerPrefs.SetInt ("IsSound", 0);
		}

	}
	public void onHelp()
	{
		Application.LoadLevel ("Help");
	}
	void fadeIn()
	{
		Transition.GetComponent<Animator> ().SetBool ("IsFade",true);
		// The 0.35 second wait lets the fade animation show before the scene changes.
		Invoke ("LevelLoad", 0.35f);
	}
	void LevelLoad()
	{
		Application.LoadLevel("CarSelection");
	}


	/// <summary>
	/// Hides play and the settings canvas while the credit panel is open; onCross undoes all three
	/// changes.
	/// </summary>
	public void onSoundCredit(){
		iTween.ScaleTo (soundCreditPanel, (Vector3.one), 1f);
		play.SetActive (false);
		SettingCanvas.SetActive (false);
	}
	public void onCross(){
		iTween.ScaleTo (soundCreditPanel, Vector3.zero, 1f);
		play.SetActive (true);
		SettingCanvas.SetActive (true);
	}
}
