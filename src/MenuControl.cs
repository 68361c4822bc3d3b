/*
 * Runs the in-game pause, resume, restart and home buttons, and tints a shared border material.
 * With isPathColorRandom set, Start picks one random color; otherwise Update keeps fading toward a
 * new random target every second. Button clicks play only when the "IsSound" pref is 0. Pause and
 * resume flip Time.timeScale between 0 and 1 together with the static Plyer_Control.IsbuttonTouch
 * flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuControl : MonoBehaviour
{
	public GameObject pause;
	public GameObject Menusound;
	public GameObject Transition;

    public bool isPathColorRandom;
    public Material borderMat;

    private float timeLeft=0f;

    private Color targetColor;
    private Color startcolour = Color.blue;
    private Color endcolor = Color.green;

    float random1;
    float random2;
    float random3;
	private GameObject myObj;

    // Use this for initialization
    void Start ()
	{
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
		myObj = GameObject.FindGameObjectWithTag("Google");

        if (isPathColorRandom)
        {
            //create a random color by setting each color channel
            //to a random value between 0 and 1.
            float r = UnityEngine.Random.value;
            float g = UnityEngine.Random.value;
            float b = UnityEngine.Random.value;
            Color color = new Color(r, g, b);
            borderMat.color = color;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(!isPathColorRandom){
            // On the first frame timeLeft is 0, so the material snaps to the unassigned
            // targetColor, which is all zeros, before the first random target is drawn.
            if (timeLeft <= Time.deltaTime)
            {
                // transition complete
                // assign the target color
                borderMat.color = targetColor;

                //create a random color by setting each color channel 
                //to a random value between 0 and 1.
                random1 = UnityEngine.Random.value;
                random2 = UnityEngine.Random.value;
                random3 = UnityEngine.Random.value;

                targetColor = new Color(random1, random2, random3);

                // start a new transition
                timeLeft = 1.0f;
            }
            else
            {
                // Moving deltaTime/timeLeft of the remaining gap each frame spreads the fade
                // evenly: with 0.5 s left and a 0.1 s frame, 20% of the gap closes.
                borderMat.color = Color.Lerp(borderMat.color, targetColor, Time.deltaTime / timeLeft);
                timeLeft -= Time.deltaTime;
            }
            
        }
    }
	public void onRestart ()
	{
		// The static flag outlives the scene reload, so it is cleared here and in onHome.
		PathDynamic.ispowerBolt = false;
		int IsSound = PlayerPrefs.GetInt ("IsSound");
		if (IsSound == 0) {
			Menusound.GetComponent<AudioSource> ().GetComponent<AudioSource>().Play ();
		}
		Application.LoadLevel(Application.loadedLevel);
	}
	public void onHome ()
	{
        PathDynamic.ispowerBolt = false;
        int IsSound = PlayerPrefs.GetInt ("IsSound");
		if (IsSound == 0) {
			Menusound.GetComponent<AudioSource> ().GetComponent<AudioSource>().Play ();
		}
		Transition.SetActive (true);
		// Restores normal time, since onPause may have left it at 0.
		Time.timeScale = 1f;
		Invoke ("fadeIn", 0f);
	}
	public void onPause ()
	{
		Time.timeScale = 0f;
		Plyer_Control.IsbuttonTouch = true;
		pause.SetActive (true);
	}
	public void onresume()
	{
		int IsSound = PlayerPrefs.GetInt ("IsSound");
		if (IsSound == 0) {
			Menusound.GetComponent<AudioSource> ().GetComponent<AudioSource>().Play ();
		}
		Time.timeScale = 1f;
		pause.SetActive (false);
		Plyer_Control.IsbuttonTouch = false;

	}
	void fadeIn()
	{
		Transition.GetComponent<Animator> ().SetBool ("IsFade",true);
		Invoke ("LevelLoad", 0f);
	}
	void LevelLoad()
	{
		Application.LoadLevel("Menu");
	}

}
