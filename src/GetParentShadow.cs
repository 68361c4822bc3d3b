using UnityEngine;

/// <summary>
/// The car's shadow: it shows the sprite of the car it belongs to.
/// </summary>
public class GetParentShadow : MonoBehaviour
{
    public void updateSprite(Sprite arg0)
    {
        GetComponent<SpriteRenderer>().sprite = arg0;
    }
}
