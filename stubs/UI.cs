// Stand-in for Unity's UI (Image, Text) and EventSystem, written from what the game scripts call;
// not Unity's code. The host sets the object that a press selects.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        /// <summary>The pressed UI object, null after a press on nothing.</summary>
        public GameObject currentSelectedGameObject { get; set; }

        internal override void Awake() => current = this;

        internal override void OnDestroyed()
        {
            if (ReferenceEquals(current, this))
            {
                current = null;
            }
        }
    }
}

// The scripts name these namespaces but use nothing in them.
namespace UnityEngine.SceneManagement
{
    internal static class Unused
    {
    }
}

namespace UnityEngine.Events
{
    internal static class Unused
    {
    }
}
