/*
 * Drives the player car. A tap below the top quarter of the screen swaps the heading between up
 * and right. Every frame, the Rigidbody2D velocity is set along the heading at turnSpeed, which is
 * mirrored into BgScroller.bgsped. Each turn scores, and every 15th turn eases the speed up by
 * 0.5. Taps are ignored while PathDynamic.ispowerBolt or IsbuttonTouch is set.
 */
using UnityEngine;
using System.Collections;

public class Plyer_Control : MonoBehaviour {
	/// <summary>
	/// These fields are static, so they outlive a scene load; Start sets the heading again for each
	/// run.
	/// </summary>
	public static bool TriggerUp=true,TriggerRight,IsGameon=true;
	public GameObject Trail; public	GameObject shadow;
	public GameObject distance,Score,Car,tap,tapToTurn,Awesome,gotIt,thumb,pause;
	public static bool IsbuttonTouch;
	public static float	 turnSpeed=6;
	public int ScoreCount,ScoreCount1;
	public int count;
	public GameObject Turn;
	float duration=1;
	public GameObject[] trailParticle;
	public GameObject[] Health_Bar;
	public GameObject mainCam;
	// Use this for initialization
	void Start () {

		// Resets the static speed and heading, because values changed in the previous round would
		// otherwise carry over.
		turnSpeed = 6;
		TriggerUp = true;
		TriggerRight = false;
		int id=PlayerPrefs.GetInt("CarSelect");

		Car.GetComponent<SpriteRenderer>().sprite=CarSelected.Instance.carSelectSprite;
		shadow.GetComponent<GetParentShadow> ().updateSprite (Car.GetComponent<SpriteRenderer>().sprite);
		Color col = new Color (Random.value, Random.value, Random.value, Random.value);
		Material mtrl = Trail.GetComponent<TrailRenderer> ().material;
		mtrl.SetColor ("_Color", col);
		// Values 0 to 9, so trailParticle needs at least ten entries.
		int rand=Random.Range(0,10);
		trailParticle[rand].SetActive(true);
	
		Debug.Log("===>>进入游戏");
		string no = "1";
		string name = "第1关";
		// The report joins game name, stage number, stage name and best score with '|'; best
		// defaults to 1 when none is stored.
		string best = PlayerPrefs.GetInt("Best",1).ToString();
		string content = UnLockSDKController.GAMENAME + "|" + no + "|" + name + "|" + best;
		UnLockSDKController.Instance.StartStageReport(content);



	}
	void resetGame()
	{
	}
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < Health_Bar.Length; i++) {
			Health_Bar[i].SetActive(false);
		}
		if (IsGameon) {
			if (Input.touchCount > 0) {

				if (Input.GetTouch (0).phase == TouchPhase.Began && !PathDynamic.ispowerBolt && !IsbuttonTouch) {


					// The first accepted tap only starts the run; turning requires count above 1.
					if (count == 0) {
						tap.SetActive (false);
						pause.SetActive(true);
						Score.SetActive (true);
						Time.timeScale = 1;
					}
					count++;
					bool turned = false;
					if (TriggerUp && count>1) {
						// The top quarter is ignored; a height of 1920 gives a limit of 1920 * 3 /
						// 4 = 1440 pixels.
						if (Input.GetTouch (0).position.y < Screen.height * 3 / 4) {
							int isSound = PlayerPrefs.GetInt ("IsSound");
							

							if (!PathDynamic.ispower && !PathDynamic.ispowerBolt) {
								turnSpeed = turnSpeed;
								BgScroller.bgsped = turnSpeed;
							}
							if (Application.loadedLevelName == "Help") {
								turnSpeed = 5;
								BgScroller.bgsped = 5;
							}
							thumb.SetActive (false);
							tapToTurn.SetActive (false);
							Awesome.SetActive (false);
							gotIt.SetActive (false);
							TriggerRight = true;
							TriggerUp = false;
							ScoreCount++;
							ScoreCount1++;
							speedUpdate ();
							rotateCam ();

							// Keeps the right-heading branch below from swapping straight back on
							// the same tap.
							turned = true;


						}


					}
					if (TriggerRight && !turned) {
						if (Input.GetTouch (0).position.y < Screen.height * 3 / 4) {
							int isSound = PlayerPrefs.GetInt ("IsSound");
							

							if (!PathDynamic.ispower && !PathDynamic.ispowerBolt) {
								BgScroller.bgsped = turnSpeed;
								turnSpeed = turnSpeed;
							}
							if (Application.loadedLevelName == "Help") {
								turnSpeed = 5;
								BgScroller.bgsped = 5;
							}
							thumb.SetActive (false);
							tapToTurn.SetActive (false);
							Awesome.SetActive (false);
							gotIt.SetActive (false);
							TriggerRight = false;
							TriggerUp = true;
							ScoreCount++;
							ScoreCount1++;
							speedUpdate ();
							rotateCam ();

						}
					}
					// When PathDynamic's count reaches 10 and over 10 seconds have passed since
					// PathDynamic.time, a tap reloads First.
					if (GetComponent<PathDynamic> ().count >= 10 && Time.time - (PathDynamic.time) >10) {

						Application.LoadLevel("First");
					}
				}

			}
			if (TriggerUp) {
				gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2 (0, turnSpeed);
				iTween.RotateTo (Car, new Vector3 (0, 0, 0), 0.5f);
			}
			if (TriggerRight) {
				gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2 (turnSpeed, 0);
				iTween.RotateTo (Car, new Vector3 (0, 0, -90), 0.5f);
			}
			Score.GetComponent<UnityEngine.UI.Text> ().text = "$" + ScoreCount;
		}
	}
	void speedUpdate()
	{
		// Turns 15, 30 and so on start a ramp, taking speed 6 to 6.5 over one second.
		if(ScoreCount1 %15==0)
		{
			StartCoroutine(changeSpeed(turnSpeed,turnSpeed+0.5f));
		}
	}
	IEnumerator changeSpeed(float start0,float target )
	{
		float start = start0;
		float timer = 0;
		
		// The yield precedes adding deltaTime, so the first frame writes the start value; the line
		// after the loop snaps to the exact target.
		while (timer < duration) {
			float progress = timer/duration;
			turnSpeed = Mathf.Lerp(start,target,progress);
			
			yield return null;
			timer += Time.deltaTime;
		}
		turnSpeed = target;
		Debug.Log("Current Speed"+turnSpeed );	
	}
	void rotateCam()
	{
		iTween.RotateTo(mainCam,new Vector3(0,0,Random.Range(120,-120)),2);
	}
}
