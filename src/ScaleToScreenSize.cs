using UnityEngine;

/// <summary>
/// Fits the object to the orthographic camera view: the height is twice orthographicSize and the
/// width follows the screen aspect.
/// </summary>
public class ScaleToScreenSize : MonoBehaviour {
	public static float height;
	public static float width;
	public Camera bgcam;
	// Use this for initialization
	void Start () {
		height = bgcam.orthographicSize * 2;
		width = height * Screen.width / Screen.height;
		transform.localScale = new Vector3(width,height ,1);
	}
	
	// Update is called once per frame
	void Update () {
		height = bgcam.orthographicSize * 2;
		width = height * Screen.width / Screen.height;
		transform.localScale = new Vector3(width,height ,1);
	}
}
