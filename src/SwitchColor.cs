/*
 * Drifts a UI Image's colour toward a random opaque target, picking a new target each second and
 * snapping to it when the second ends.
 */
using UnityEngine;

public class SwitchColor : MonoBehaviour {
	float timeLeft;
	Color startcolour = Color.blue;
	Color  endcolor = Color.green;
	Color targetColor;
	float random1 ;
	float random2 ;
	float random3;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (timeLeft <= Time.deltaTime)
		{ GetComponent<UnityEngine.UI.Image>().color= targetColor;
			random1 = Random.value;
			random2 = Random.value;
			random3 = Random.value;
			targetColor = new Color(random1,random2,random3);
			timeLeft = 1.0f;
			
		}
		else{
			// Dividing by timeLeft closes the remaining gap by the time it reaches zero.
			GetComponent<UnityEngine.UI.Image>().color= Color.Lerp( GetComponent<UnityEngine.UI.Image>().color,  targetColor, Time.deltaTime / (timeLeft)) ;
			timeLeft -= Time.deltaTime;
		}
	}
}
