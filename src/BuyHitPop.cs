using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pop-up that answers a purchase in the car shop: 1 car bought, 2 too few keys, 3 too little
/// money. It scales in with the message and closes after 2 s.
/// </summary>
public class BuyHitPop : MonoBehaviour
{
    public void Show(int arg0)
    {
        switch (arg0)
        {
            case 1:
                GetComponent<Text>().text = "Car Unlocked...!";
                break;
            case 2:
                GetComponent<Text>().text = "Not enough keys";
                break;
            case 3:
                GetComponent<Text>().text = "Not enough money";
                break;
        }
        iTween.ScaleTo(gameObject, new Vector3(1, 1, 1), 0.5f);
        CancelInvoke("close");
        Invoke("close", 2f);
    }

    void close()
    {
        iTween.ScaleTo(gameObject, new Vector3(0, 0, 0), 0.5f);
    }
}
