/*
 * Builds a staircase-shaped road from prefab copies: a vertical run, a corner turning right, a
 * horizontal run, then a corner turning up again. The shared cursor, tempPosition and tempScale,
 * holds the centre and size of the last road piece. Each new piece is placed by adding half the
 * previous size and half its own. Start lays fifteen vertical blocks and one full turn. CreatePath
 * appends more steps from wherever the cursor was left, so it must run after Start.
 */
using UnityEngine;

public class Path_Maker : MonoBehaviour {

	public GameObject RoadBlock;
	public GameObject RoadBlock1;
	public GameObject Border;
	public GameObject Border1;
	public GameObject Collectablegift;
	public GameObject SlowGame;
	public GameObject CollectableFast;
	public GameObject Corner1,Corner2;
	/// <summary>
	/// Bounds for the random thickness chosen for each run and corner.
	/// </summary>
	public float maxWidth;
	public float MinWidth;
	/// <summary>
	/// The int form of Random.Range excludes its maximum, so a random run has minNumOfBlocks to
	/// MaxNumOfBlocks - 1 blocks.
	/// </summary>
	public int minNumOfBlocks;
	public int MaxNumOfBlocks;
	float tempWidth;
	int tempNumOfblocks;
	Vector2 Position;
	/// <summary>
	/// Cursor: every road block or corner placement reads these values, then overwrites them with
	/// its own.
	/// </summary>
	Vector2 tempPosition;
	Vector2 tempScale;
	public Camera cam;
	GameObject temp,tempBorder;
	/// <summary>
	/// Set when a SlowGame or CollectableFast pickup spawns; while it is true, neither spawns
	/// again. Nothing in this class sets it back to false.
	/// </summary>
	public bool power;
	int count=1;

	// Use this for initialization
	void Start () {
		// A sleep timeout of -1 keeps the device screen from dimming.
		Screen.sleepTimeout = -1;
		Position = cam.ScreenToWorldPoint (new Vector2 (Screen.width, Screen.height));
		// Starts 2 units beyond the negated top edge; with the camera centred on y = 0, that is
		// just below the bottom of the screen.
		tempPosition = new Vector2 (0, -Position.y-2);
		// A zero size means the first block is offset only by half its own height.
		tempScale = Vector2.zero;
		tempWidth = Random.Range (MinWidth, maxWidth);
		tempNumOfblocks = 15;
		// The opening run always has 15 blocks of one random width; index 12 uses the RoadBlock1
		// prefab.
		for (int i = 0; i <tempNumOfblocks; i++) {
			if (i == 12) {
				temp=(GameObject)Instantiate(RoadBlock1);
			}
			else
				temp=(GameObject)Instantiate(RoadBlock);
			temp.transform.localScale=new Vector3(tempWidth,temp.transform.localScale.y,1);
			// Stacks edge to edge: with the previous block at y = 2 and height 1, and this block's
			// height 1, the centre lands at 2 + 0.5 + 0.5 = 3.
			temp.transform.localPosition = new Vector3(tempPosition.x, tempPosition.y+tempScale.y/2+temp.transform.localScale.y/2,1);;
			tempBorder=(GameObject)Instantiate(Border);
			// Right border, inset by half its width so its outer edge meets the block's edge; its
			// y comes from the cursor, which still holds the previous block.
			tempBorder.transform.localPosition=new Vector3(tempPosition.x+temp.transform.localScale.x/2-tempBorder.transform.localScale.x/2,tempPosition.y+tempBorder.transform.localScale.y,0);
			tempBorder=(GameObject)Instantiate(Border);
			tempBorder.transform.localPosition=new Vector3(tempPosition.x-temp.transform.localScale.x/2+tempBorder.transform.localScale.x/2,tempPosition.y+tempBorder.transform.localScale.y,0);
			tempPosition=temp.transform.localPosition;
			tempScale=temp.transform.localScale;
		}
		// Corner1 keeps the vertical run's width and takes a new random height, which becomes the
		// thickness of the horizontal run after it.
		temp =(GameObject) Instantiate (Corner1);
		tempWidth = Random.Range (MinWidth, maxWidth);
		temp.transform.localScale=new Vector3(tempScale.x,tempWidth,1);
		temp.transform.localPosition = new Vector3(tempPosition.x, tempPosition.y+temp.transform.localScale.y/2+tempScale.y/2,1);;
		tempBorder=(GameObject)Instantiate(Border);
		tempBorder.transform.localScale=new Vector3(tempBorder.transform.localScale.x,tempWidth,1);
		// Wall stretched to the corner's height; because the cursor still holds the last vertical
		// block, prevY + height/2 + prevHeight/2 rebuilds the corner's centre.
		tempBorder.transform.localPosition=new Vector3(tempPosition.x-temp.transform.localScale.x/2+tempBorder.transform.localScale.x/2,tempPosition.y+tempBorder.transform.localScale.y/2+tempScale.y/2,0);
		tempPosition=temp.transform.localPosition;
		tempScale=temp.transform.localScale;
		tempBorder=(GameObject)Instantiate(Border1);
		tempBorder.transform.localScale=new Vector3(tempScale.x,tempBorder.transform.localScale.y,1);
		// Centre + half corner height - half border height puts the border's top edge flush with
		// the corner's top.
		tempBorder.transform.localPosition=new Vector3(tempPosition.x,tempPosition.y-tempBorder.transform.localScale.y/2+tempScale.y/2,0);
		tempNumOfblocks = Random.Range (minNumOfBlocks, MaxNumOfBlocks);
		for (int i = 0; i <tempNumOfblocks; i++) {
			temp = (GameObject)Instantiate (RoadBlock);
			temp.transform.localScale=new Vector3(temp.transform.localScale.x,tempWidth,1);
			// Blocks go right of the previous piece, overlapping by 0.1: previous x 4, width 2,
			// own width 1 gives 4 + 1 + 0.5 - 0.1 = 5.4.
			temp.transform.localPosition = new Vector3(tempPosition.x+tempScale.x/2+temp.transform.localScale.x/2-0.1f,tempPosition.y,1);
			tempPosition=temp.transform.localPosition;
			tempScale=temp.transform.localScale;
			tempBorder=(GameObject)Instantiate(Border1);
			tempBorder.transform.localPosition=new Vector3(tempPosition.x,tempPosition.y-tempBorder.transform.localScale.y/2+tempScale.y/2,0);
			tempBorder=(GameObject)Instantiate(Border1);
			tempBorder.transform.localPosition=new Vector3(tempPosition.x,tempPosition.y+tempBorder.transform.localScale.y/2-tempScale.y/2,0);
		}
		// Corner2 turns the road upward: it keeps the horizontal thickness as its height and takes
		// a new random width, which CreatePath uses for the next vertical run.
		temp =(GameObject) Instantiate (Corner2);
		tempWidth = Random.Range (MinWidth, maxWidth);
		temp.transform.localScale=new Vector3(tempWidth,tempScale.y,1);
		temp.transform.localPosition = new Vector3(tempPosition.x+tempScale.x/2+temp.transform.localScale.x/2,tempPosition.y,1);;
		tempPosition=temp.transform.localPosition;
		tempScale=temp.transform.localScale;
		tempBorder=(GameObject)Instantiate(Border);
		tempBorder.transform.localScale=new Vector3(tempBorder.transform.localScale.x,tempScale.y,1);
		tempBorder.transform.localPosition=new Vector3(tempPosition.x+tempScale.x/2-tempBorder.transform.localScale.x/2,tempPosition.y,0);
		tempBorder=(GameObject)Instantiate(Border1);
		tempBorder.transform.localScale=new Vector3(tempWidth,tempBorder.transform.localScale.y,1);
		tempBorder.transform.localPosition=new Vector3(tempPosition.x,tempPosition.y+tempBorder.transform.localScale.y/2-tempScale.y/2,0);
	}

	// Update is called once per frame
	void Update () {

	}
	/// <summary>
	/// Appends NumofBlocks steps, each a vertical run, Corner1, a horizontal run and Corner2. With
	/// 0, nothing is built and the cursor stays put.
	/// </summary>
	public void CreatePath(int NumofBlocks){

			for (int i = 0; i <NumofBlocks; i++) {
				tempWidth = Random.Range (MinWidth, maxWidth);
				// The loop below uses <=, so the vertical run gets one block more than this count.
				tempNumOfblocks = Random.Range (minNumOfBlocks, MaxNumOfBlocks);
				for (int j = 0; j <= tempNumOfblocks; j++) {
					// Only the first block of each call uses RoadBlock1.
					if (j == 0 && i == 0) {
						temp = (GameObject)Instantiate (RoadBlock1);

					} else {
						temp = (GameObject)Instantiate (RoadBlock);	
					}
						
					// Vertical blocks take the width of the previous Corner2, so the run lines up
					// with it.
					temp.transform.localScale = new Vector3 (tempScale.x, temp.transform.localScale.y, 1);
					// Same stacking as in Start, with a 0.1 vertical overlap.
					temp.transform.localPosition = new Vector3 (tempPosition.x, tempPosition.y + tempScale.y / 2 + temp.transform.localScale.y / 2-0.1f, 1);
					tempBorder = (GameObject)Instantiate (Border);
					tempBorder.transform.localPosition = new Vector3 (tempPosition.x + temp.transform.localScale.x / 2 - tempBorder.transform.localScale.x / 2, temp.transform.position.y, 0);
					tempBorder = (GameObject)Instantiate (Border);
					tempBorder.transform.localPosition = new Vector3 (tempPosition.x - temp.transform.localScale.x / 2 + tempBorder.transform.localScale.x / 2, temp.transform.position.y, 0);	
					tempPosition=temp.transform.localPosition;
					tempScale=temp.transform.localScale;
				}
				temp =(GameObject) Instantiate (Corner1);
				tempWidth = Random.Range (MinWidth, maxWidth);
				temp.transform.localScale=new Vector3(tempScale.x,tempWidth,1);
				temp.transform.localPosition = new Vector3(tempPosition.x, tempPosition.y+temp.transform.localScale.y/2+tempScale.y/2,1);;
				tempBorder=(GameObject)Instantiate(Border);
				tempBorder.transform.localScale=new Vector3(tempBorder.transform.localScale.x,tempWidth,1);
				tempBorder.transform.localPosition=new Vector3(tempPosition.x-temp.transform.localScale.x/2+tempBorder.transform.localScale.x/2,tempPosition.y+tempBorder.transform.localScale.y/2+tempScale.y/2,0);
				tempPosition=temp.transform.localPosition;
				tempScale=temp.transform.localScale;
				tempBorder=(GameObject)Instantiate(Border1);
				tempBorder.transform.localScale=new Vector3(tempScale.x,tempBorder.transform.localScale.y,1);
				tempBorder.transform.localPosition=new Vector3(tempPosition.x,tempPosition.y-tempBorder.transform.localScale.y/2+tempScale.y/2,0);
				tempNumOfblocks = Random.Range (minNumOfBlocks, MaxNumOfBlocks);

				// Pickup roll at Corner1's centre. Values 1, 3 and 5 (3 in 6) spawn a gift. A 0
				// spawns a power pickup only when power is false. Values 2 and 4 spawn nothing.
				int rand3= Random.Range (0, 6); ;
				if (rand3 % 2 != 0) {
					temp = (GameObject)Instantiate (Collectablegift);
					temp.transform.localPosition = new Vector3 (tempPosition.x, tempPosition.y, 0);
				}
				else if(rand3==0 && !power)
				{
					power=true; 
					count++;
					// 0 or 1 with equal chance, choosing SlowGame or CollectableFast.
					int rand=Random.Range(0,2);
					if(rand==0)
					{
						temp = (GameObject)Instantiate (SlowGame) ;
						temp.transform.localPosition = new Vector3 (tempPosition.x, tempPosition.y, 0);
					}
					else if(rand==1)
					{
						temp = (GameObject)Instantiate (CollectableFast) ;
						temp.transform.localPosition = new Vector3 (tempPosition.x, tempPosition.y, 0);
					}
				}

				for (int j = 0; j <tempNumOfblocks; j++) {
					temp = (GameObject)Instantiate (RoadBlock);	
					temp.transform.localScale = new Vector3 (temp.transform.localScale.x, tempWidth, 1);
					temp.transform.localPosition = new Vector3 (tempPosition.x + tempScale.x / 2 + temp.transform.localScale.x / 2-0.1f, tempPosition.y, 1);
					tempPosition=temp.transform.localPosition;
					tempScale=temp.transform.localScale;
					tempBorder=(GameObject)Instantiate(Border1);
					tempBorder.transform.localPosition=new Vector3(tempPosition.x,tempPosition.y-tempBorder.transform.localScale.y/2+tempScale.y/2,0);
					tempBorder=(GameObject)Instantiate(Border1);
					tempBorder.transform.localPosition=new Vector3(tempPosition.x,tempPosition.y+tempBorder.transform.localScale.y/2-tempScale.y/2,0);

				}


				temp =(GameObject) Instantiate (Corner2);
				tempWidth = Random.Range (MinWidth, maxWidth);
				temp.transform.localScale=new Vector3(tempWidth,tempScale.y,1);
				temp.transform.localPosition = new Vector3(tempPosition.x+tempScale.x/2+temp.transform.localScale.x/2,tempPosition.y,1);;

				tempPosition=temp.transform.localPosition;
				tempScale=temp.transform.localScale;
				tempBorder=(GameObject)Instantiate(Border);
				tempBorder.transform.localScale=new Vector3(tempBorder.transform.localScale.x,tempScale.y,1);
				tempBorder.transform.localPosition=new Vector3(tempPosition.x+tempScale.x/2-tempBorder.transform.localScale.x/2,tempPosition.y,0);
				tempBorder=(GameObject)Instantiate(Border1);
				tempBorder.transform.localScale=new Vector3(tempWidth,tempBorder.transform.localScale.y,1);
				tempBorder.transform.localPosition=new Vector3(tempPosition.x,tempPosition.y+tempBorder.transform.localScale.y/2-tempScale.y/2,0);


				// Same roll at Corner2's centre; if the first roll set power, this one can only
				// give a gift or nothing.
				rand3= Random.Range (0, 6);
				if (rand3 % 2 != 0) {
					temp = (GameObject)Instantiate (Collectablegift);
					temp.transform.localPosition = new Vector3 (tempPosition.x, tempPosition.y, 0);
				}
				else if(rand3==0 && !power)
				{
					power=true; count++;
					int rand=Random.Range(0,2);
					if(rand==0)
					{
						temp = (GameObject)Instantiate (SlowGame) ;
						temp.transform.localPosition = new Vector3 (tempPosition.x, tempPosition.y, 0);
					}
					else if(rand==1)
					{
						temp = (GameObject)Instantiate (CollectableFast) ;
						temp.transform.localPosition = new Vector3 (tempPosition.x, tempPosition.y, 0);
					}
				}
			}


	}
}
