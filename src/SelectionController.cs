/*
 * Car selection screen. The arrows cycle an index through NumOfCar cars, wrapping at both ends,
 * and show a lock and price when the stored best score is too low. Play stores the index in
 * PlayerPrefs and the sprite in CarSelected, which the game scene reads. It then fades out and
 * loads that scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class SelectionController : MonoBehaviour {
	public GameObject Car,CarHower; 
	public GameObject PlayBUtton;
	public GameObject Lock;
	public GameObject GameSound,MenuSound;
	public GameObject Transition;
	public GameObject scoretag;




public	Sprite[] Cars,Hower;
	int count ;
	
 int  Best; 
	public int  NumOfCar;

	// Use this for initialization
	void Start () {
		Best = PlayerPrefs.GetInt ("Best");
		// Selection resets to the first car on entering this screen.
		PlayerPrefs.SetInt ("CarSelect", 0);

		int music = PlayerPrefs.GetInt ("Ismusic");
		
		// The audio flags treat a stored 0, the GetInt default, as on.
		if (music == 0) {
			GameSound.GetComponent<AudioSource> ().GetComponent<AudioSource> ().Play ();
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void onRight()
	{
		int Sound=PlayerPrefs.GetInt("IsSound");
		if(Sound==0)
		{
			MenuSound.GetComponent<AudioSource>().GetComponent<AudioSource>().Play();
		}
		count++;
		if (count == NumOfCar) {
			count=0;
				}
		Debug.Log (count);
		Car.GetComponent <Image> ().sprite= Cars [count];
		CarHower.GetComponent <Image> ().sprite=Hower [ count];
		if (count == 0) {
			scoretag.SetActive(false);
			Lock.SetActive (false);
			PlayBUtton.GetComponent<Text> ().text = "PLAY";
		}
		else if (Best >=count *1000) {
			Lock.SetActive (false);
			scoretag.SetActive(false);

			PlayBUtton.GetComponent<Text> ().text = "PLAY";
			CarHower.GetComponent <Image> ().sprite=Hower [ 0];
		} else {
			scoretag.SetActive(true);
			Lock.SetActive (true);
			PlayBUtton.GetComponent<Text> ().text = "" + count * 1000;
		}
	}
	public void onLeft()
	{
		int Sound=PlayerPrefs.GetInt("IsSound");
		if(Sound==0)
		{
			MenuSound.GetComponent<AudioSource>().GetComponent<AudioSource>().Play();
		}
		count--;
		Debug.Log (count);
		if (count == -1) {
			count=NumOfCar-1;
				}
		
		Car.GetComponent <Image> ().sprite= Cars [count];
		CarHower.GetComponent <Image> ().sprite=Hower [ count];
		if (count == 0) {
			scoretag.SetActive(false);
			Lock.SetActive (false);
			PlayBUtton.GetComponent<Text> ().text = "PLAY";
		}
		else if (Best >=count *1000) {
			scoretag.SetActive(false);
			Lock.SetActive (false);

			PlayBUtton.GetComponent<Text> ().text = "PLAY";
			CarHower.GetComponent <Image> ().sprite=Hower [ 0];
		} else {
			scoretag.SetActive(true);
			Lock.SetActive (true);
			PlayBUtton.GetComponent<Text> ().text = "" + count * 1000;
		}
	}
	public void OnPlay()
	{
		int Sound = PlayerPrefs.GetInt ("IsSound");
		int GamePlayed=PlayerPrefs.GetInt("GamePlayed");
		// GamePlayed is only raised from 0 to 1.
		if(GamePlayed==0)
		{
			GamePlayed++;
			PlayerPrefs.SetInt("GamePlayed",GamePlayed);
		}
		if (Sound == 0) {
			MenuSound.GetComponent<AudioSource> ().GetComponent<AudioSource> ().Play ();
		}
		// Play does nothing for a locked car.
		if (Best >=count *1000) { 
			PlayerPrefs.SetInt ("CarSelect", count);
			CarSelected.Instance.carSelectSprite = Cars [count];
			
			Transition.SetActive(true);

			Invoke("fadeIn",0);

		}
		else if(count==0)
			
		
		{
			PlayerPrefs.SetInt ("CarSelect", count);
			CarSelected.Instance.carSelectSprite = Cars [count];

			Transition.SetActive(true);
			
			Invoke("fadeIn",0);
			
		}
		
	}
	public void onBack()
	{
		Transition.SetActive(true);
		
		Invoke("fadeInBack",0);
	}
	/// <summary>
	/// Starts the fade animation and loads First 0.35 seconds later; fadeInBack does the same for
	/// Menu1.
	/// </summary>
	void fadeIn()
	{
		Transition.GetComponent<Animator> ().SetBool ("IsFade", true);
		Invoke ("LevelLoad", 0.35f);
		
	}
	void LevelLoad()
	{
		
		Application.LoadLevel("First");
		
	}
	
	void LevelLoadBack()
	{
		
		Application.LoadLevel("Menu1");
		
	}
	
	void fadeInBack()
	{
		Transition.GetComponent<Animator> ().SetBool ("IsFade", true);
		Invoke ("LevelLoadBack", 0.35f);
	}
}
