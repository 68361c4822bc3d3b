/*
 * Spins the sprite about its own position on the z axis at speed degrees per second. Its colour
 * drifts toward a new random opaque target each second.
 */
using UnityEngine;

public class RotateAroundScript : MonoBehaviour {
	public float speed = 20;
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
		gameObject.transform.RotateAround (transform.position, Vector3.forward, speed * Time.deltaTime);
		if (timeLeft <= Time.deltaTime)
		{ GetComponent<SpriteRenderer>().color= targetColor;
			random1 = Random.value;
			random2 = Random.value;
			random3 = Random.value;
			targetColor = new Color(random1,random2,random3);
			timeLeft = 1.0f;
						
		}
		else{
			// The factor deltaTime / timeLeft closes the gap as timeLeft runs out.
			GetComponent<SpriteRenderer>().color= Color.Lerp( GetComponent<SpriteRenderer>().color,  targetColor, Time.deltaTime / (timeLeft)) ;
			timeLeft -= Time.deltaTime;
		}
	}
}
