using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;


public class HorizontalScrollSnap : MonoBehaviour 
{
	public GameObject Game_Percentage;
	public GameObject Game_PercentageFill;
	public GameObject Game_PercentageCover;
	public GameObject Task_Image;
	public Sprite[] items;
	public string [] Header_Text;
	public string [] Description_Text;
	public string [] Keys_Unlock;
	/// <summary>
	/// Unity's serializer does not handle jagged arrays, so Medal is not shown in the Inspector and
	/// stays null until code assigns it.
	/// </summary>
	public Sprite [][] Medal;

	void Start () 
	{
	}
	void Update () 
	{

	}
}
