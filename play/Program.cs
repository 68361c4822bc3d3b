// The start: it does Unity's part for the game scripts. It builds the scenes (Scenes.cs), runs
// the frames, and passes on the player's touches and button presses, the physics triggers and
// the ad SDK's answers, read as commands from standard input (README lists them).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Main reads one command per line and hands it to Run. Run is public, so a command can also be run
/// without Main. Of the commands, only frames, tap, click, send, enter and exit advance the game.
/// The others only print or set data.
/// </summary>
public static class Program
{
    /// <summary>
    /// Each frame is 1/30 s before Engine.Frame multiplies it by Time.timeScale, so "frames 30"
    /// advances one second of game time at a time scale of 1.
    /// </summary>
    public const float FrameTime = 1f / 30;

    // The UI button that a click presses: the EventSystem selects it.
    static readonly GameObject button = Engine.Prefab("Button");

    /// <summary>
    /// This runs after the field initializer, so the button already exists and gets an Image, as a
    /// UI button would have.
    /// </summary>
    static Program() => button.AddComponent<Image>();

    public static void Main(string[] args)
    {
        Scenes.Register();
        // The first argument names the starting scene. A name that was never registered prints an
        // error and leaves no scene built.
        Engine.Load(args.Length > 0 ? args[0] : "Menu");
        // The scene's scripts were made in frame 0, so this first frame runs their Start and then
        // their first Update before any command acts on them.
        Engine.Frame(FrameTime);
        string line;
        // The loop ends at the end of input, on quit, or when a script calls Application.Quit.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // With piped input, each non-blank command is echoed so the transcript shows it above
            // its output.
            if (Console.IsInputRedirected && line.Trim().Length > 0)
            {
                Console.WriteLine("> " + line);
            }
            if (!Run(line))
            {
                break;
            }
        }
    }

    /// <summary>Does one command; false when it is quit.</summary>
    public static bool Run(string line)
    {
        // Text after '#' is dropped, and runs of spaces make no empty words. A blank or
        // comment-only line therefore has no words, and FirstOrDefault gives null.
        var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "quit":
                    return false;
                case "frames":
                    // The count defaults to 1. A zero or negative count runs no frame, and the
                    // loop stops early once a frame sets Engine.quit.
                    for (int i = words.Length > 1 ? int.Parse(words[1]) : 1; i > 0 && !Engine.quit; i--)
                    {
                        Engine.Frame(FrameTime);
                    }
                    break;
                case "tap":
                    // Fewer than two numbers, as in "tap 10", taps the screen centre. The numbers
                    // are read with a '.' decimal point whatever the machine's culture.
                    Tap(words.Length > 2 ? new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)) : new Vector2(Screen.width / 2f, Screen.height / 2f));
                    break;
                case "click":
                case "send":
                    Press(words);
                    break;
                case "enter":
                case "exit":
                    Trigger(words);
                    break;
                case "spectrum":
                    // The given numbers replace the spectrum. With none, the array is empty and
                    // GetSpectrumData returns only zeros.
                    AudioListener.spectrum = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
                    break;
                case "show":
                    // An empty prefix matches every name, so a bare show lists every active
                    // object.
                    Show(words.Length > 1 ? words[1] : "");
                    break;
                case "prefs":
                    foreach (var pref in PlayerPrefs.All)
                    {
                        Console.WriteLine(pref.Key + "=" + pref.Value);
                    }
                    break;
                default:
                    Console.WriteLine("no such command: " + words[0]);
                    break;
            }
        }
        catch (FormatException)
        {
            Console.WriteLine("not a number in: " + line);
        }
        return true;
    }

    /// <summary>A finger touches the screen at a pixel and lifts; the EventSystem selects nothing.</summary>
    static void Tap(Vector2 position)
    {
        // Clearing the selection makes scripts that look at the selected object see a touch that
        // is not on a UI button, the opposite of click.
        if (EventSystem.current != null)
        {
            EventSystem.current.currentSelectedGameObject = null;
        }
        // mouseButtonDown is true for the Began frame only, as a button-down is in Unity. The
        // Ended frame follows, so a tap always takes two frames.
        Input.mouseButtonDown = true;
        foreach (var phase in new[] { TouchPhase.Began, TouchPhase.Ended })
        {
            Input.touches = new[] { new Touch { phase = phase, position = position } };
            Engine.Frame(FrameTime);
            Input.mouseButtonDown = false;
        }
        // After the tap, later frames see no touch.
        Input.touches = new Touch[0];
    }

    /// <summary>
    /// click: a press on a UI button wired to a script's public method; send: Unity's SendMessage,
    /// as the Android side answers. Either way one frame follows.
    /// </summary>
    static void Press(string[] words)
    {
        // The target is the first active object with that exact name, in the order made. Inactive
        // objects and prefabs are never matched.
        var target = words.Length > 2 ? Engine.Objects.FirstOrDefault(o => o.activeSelf && o.name == words[1]) : null;
        if (target == null)
        {
            Console.WriteLine(words.Length > 2 ? "no active object " + words[1] : "say: " + words[0] + " OBJECT METHOD [ARG]");
            return;
        }
        bool click = words[0] == "click";
        // click looks only at public methods, those a button could be wired to, while send also
        // finds non-public ones, as SendMessage does. The method must take one parameter when an
        // argument is given and none otherwise.
        var method = target.GetComponents<MonoBehaviour>()
            .SelectMany(s => s.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | (click ? 0 : BindingFlags.NonPublic)))
            .FirstOrDefault(m => m.Name == words[2] && m.GetParameters().Length == (words.Length > 3 ? 1 : 0));
        if (method == null)
        {
            Console.WriteLine("no method " + words[2] + (words.Length > 3 ? " with an argument" : "") + " on " + words[1]);
            return;
        }
        // Selecting the button prefab makes the click look like a press on a UI button to scripts
        // that check the selection.
        if (click && EventSystem.current != null)
        {
            EventSystem.current.currentSelectedGameObject = button;
        }
        // The argument is converted to the found method's parameter type. For example, "click
        // buyHitPop Show 2" passes the int 2. SendMessage then reaches every component of the
        // target that has a method of that name.
        target.SendMessage(words[2], words.Length > 3 ? Convert.ChangeType(words[3], method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) : null);
        // A click also counts as a mouse button-down for one frame, and a send does not.
        Input.mouseButtonDown = click;
        Engine.Frame(FrameTime);
        Input.mouseButtonDown = false;
    }

    /// <summary>The player gets the trigger of the first active object with the tag, or of a new one where it is.</summary>
    static void Trigger(string[] words)
    {
        // The player is the first active object carrying Plyer_Control.
        var player = Engine.Objects.FirstOrDefault(o => o.activeSelf && o.GetComponent<Plyer_Control>() != null);
        if (player == null || words.Length < 2)
        {
            Console.WriteLine(player == null ? "no player in this scene" : "say: " + words[0] + " TAG");
            return;
        }
        // Prefabs are not in Engine.Objects, so a tag held only by a prefab matches nothing until
        // a copy of it exists.
        var other = GameObject.FindGameObjectWithTag(words[1]);
        if (other == null)
        {
            // The new object stays in the scene, so later enter or exit commands with the same tag
            // reuse it. It is made at the player's position.
            other = new GameObject(words[1]) { tag = words[1] };
            other.AddComponent<Collider2D>();
            other.transform.position = player.transform.position;
        }
        // An existing tagged object without a Collider2D is passed as null.
        player.SendMessage(words[0] == "enter" ? "OnTriggerEnter2D" : "OnTriggerExit2D", other.GetComponent<Collider2D>());
        Engine.Frame(FrameTime);
    }

    /// <summary>What a player would see of each active object; clones of one prefab share a line.</summary>
    static void Show(string prefix)
    {
        // Clones of one prefab all share the name "X(Clone)" and group by that name. Any other
        // object is its own key, so two plain objects with one name still get two lines. The cast
        // lets both kinds of key share one key type.
        var groups = Engine.Objects.Where(o => o.activeSelf && o.name.StartsWith(prefix))
            .GroupBy(o => o.name.EndsWith("(Clone)") ? o.name : (object)o).ToList();
        if (groups.Count == 0)
        {
            Console.WriteLine("no active object " + prefix);
        }
        foreach (var group in groups)
        {
            // Objects are in the order made, so Last is the newest clone.
            var o = group.Last();
            var t = o.transform;
            string line = o.name + (group.Count() > 1 ? " x" + group.Count() : "") + " pos" + t.position + " scale" + t.localScale + " rot" + t.eulerAngles;
            // Components add their parts in the order they were added to the object. Any type not
            // listed below adds nothing.
            foreach (var c in o.GetComponents<Component>())
            {
                line += c switch
                {
                    Text text => " text=\"" + text.text + "\"",
                    Image image => " image=" + image.sprite?.name + " fill=" + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + " color" + image.color,
                    SpriteRenderer sprite => " sprite=" + sprite.sprite?.name + " color" + sprite.color,
                    AudioSource audio => audio.isPlaying ? " playing(" + audio.plays + " plays)" : " silent",
                    Animator animator => " animator" + (animator.enabled ? "" : "(off)") + "{" + string.Join(", ", animator.values.Select(v => v.Key + "=" + v.Value)) + "}",
                    Rigidbody2D body => " velocity" + body.velocity,
                    TrailRenderer trail => " material" + trail.material.color,
                    MenuControl menu => " borderMat" + menu.borderMat.color,
                    _ => "",
                };
            }
            Console.WriteLine(line);
        }
    }
}
