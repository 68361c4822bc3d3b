// Stand-in for the iTween tweening library: MoveTo, ScaleTo and RotateTo as the game scripts call
// them, written from those calls and not from iTween's source. A tween is a component on its
// object that takes position, localScale or eulerAngles from where they were to the target,
// evenly, over the given seconds of scaled time; a new tween of the same kind replaces it.
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    enum Kind
    {
        Move, Scale, Rotate
    }

    Kind kind;
    Vector3 from, to;
    float time, elapsed;

    public static void MoveTo(GameObject target, Vector3 position, float time) =>
        Begin(target, Kind.Move, target.transform.position, position, time);

    public static void ScaleTo(GameObject target, Vector3 scale, float time) =>
        Begin(target, Kind.Scale, target.transform.localScale, scale, time);

    public static void RotateTo(GameObject target, Vector3 rotation, float time) =>
        Begin(target, Kind.Rotate, target.transform.eulerAngles, rotation, time);

    static void Begin(GameObject target, Kind kind, Vector3 from, Vector3 to, float time)
    {
        var tween = target.GetComponents<iTween>().FirstOrDefault(t => t.kind == kind) ?? target.AddComponent<iTween>();
        (tween.kind, tween.from, tween.to, tween.time, tween.elapsed) = (kind, from, to, time, 0);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        var value = Vector3.Lerp(from, to, elapsed / time);
        if (kind == Kind.Move)
        {
            transform.position = value;
        }
        else if (kind == Kind.Scale)
        {
            transform.localScale = value;
        }
        else
        {
            transform.eulerAngles = value;
        }
        if (elapsed >= time)
        {
            gameObject.components.Remove(this);
            destroyed = true;
        }
    }
}
