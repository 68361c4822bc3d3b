using UnityEngine;

/// <summary>
/// Scrolls the background it sits on down at bgsped, wrapping round after its own height; the car
/// and the pick-ups set the speed, and 0 stops it.
/// </summary>
public class BgScroller : MonoBehaviour
{
    public static float bgsped;
    Vector3 startPosition;
    float offset;

    void Start()
    {
        startPosition = transform.position;
    }

    void Update()
    {
        offset = (offset + bgsped * Time.deltaTime) % transform.localScale.y;
        transform.position = new Vector3(startPosition.x, startPosition.y - offset, startPosition.z);
    }
}
