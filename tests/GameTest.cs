/*
 * Base for the game tests: its constructor clears scene objects, saved preferences, recorded
 * Android calls and static game flags so each test starts fresh, and its helpers drive play
 * through Program.Run commands and find objects by name in Engine.Objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh, as a new process would, and plays it with play's commands.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Scenes.Register();
        // The loop runs over a snapshot, so it is unaffected if Destroy changes Engine.Objects.
        foreach (var o in Engine.Objects.ToArray())
        {
            Object.Destroy(o);
        }
        // With PLAYERPREFS set, this also rewrites that file empty.
        PlayerPrefs.DeleteAll();
        AndroidJavaObject.Calls.Clear();
        Time.timeScale = 1;
        Engine.quit = false;
        Plyer_Control.TriggerUp = true;
        Plyer_Control.TriggerRight = false;
        PathDynamic.ispower = PathDynamic.ispowerBolt = false;
        BgScroller.bgsped = 0;
    }

    protected static void Play(params string[] commands)
    {
        foreach (var command in commands)
        {
            Program.Run(command);
        }
    }

    protected static void Open(string scene)
    {
        Engine.Load(scene);
        // One frame of Program.FrameTime runs right after loading, before a test checks anything.
        Engine.Frame(Program.FrameTime);
    }

    /// <summary>From Menu through Milestone to Selection, as a player goes.</summary>
    protected static void ToSelection()
    {
        Open("Menu");
        Play("click MenuSystem btn_Play_Clicked", "click MilestoneSceneController startGame", "frames 1");
    }

    protected static void ToGame()
    {
        ToSelection();
        Play("click MySelectionController startGame", "frames 1");
    }

    /// <summary>
    /// Returns the first match, active or not, and throws if no object has the name; Shown, by
    /// contrast, needs an active one.
    /// </summary>
    protected static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);

    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    protected static string TextOf(string name) => Get<Text>(name).text;

    protected static Vector3 Scale(string name) => Find(name).transform.localScale;

    protected static bool Shown(string name) => Engine.Objects.Any(o => o.name == name && o.activeSelf);

    protected static int Count(string name) => Engine.Objects.Count(o => o.name == name);

    protected static int Pref(string key) => PlayerPrefs.GetInt(key);

    protected static string LastCall => AndroidJavaObject.Calls.LastOrDefault();
}
