// Stand-in for Unity's device side: Input (touches, mouse button, keys), Screen and PlayerPrefs,
// written from what the game scripts call; not Unity's code. The host sets the input of each frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began, Moved, Stationary, Ended, Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public enum KeyCode
    {
        None, Escape
    }

    public static class Input
    {
        // The state of this frame, set by the host (not in Unity).
        public static Touch[] touches = new Touch[0];
        public static bool mouseButtonDown;
        public static KeyCode keyDown;

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;

        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && key == keyDown;
    }

    public static class Screen
    {
        public static int width = 720, height = 1280;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>
    /// Kept in the file that the environment variable PLAYERPREFS names, a KEY=VALUE line each
    /// (read at first use, written at each change), else in memory.
    /// </summary>
    public static class PlayerPrefs
    {
        static SortedDictionary<string, string> values;
        static string FileName => Environment.GetEnvironmentVariable("PLAYERPREFS");

        /// <summary>Every value (not in Unity).</summary>
        public static SortedDictionary<string, string> All
        {
            get
            {
                if (values == null)
                {
                    values = new SortedDictionary<string, string>(StringComparer.Ordinal);
                    if (FileName != null && File.Exists(FileName))
                    {
                        foreach (var line in File.ReadAllLines(FileName).Where(l => l.Contains('=')))
                        {
                            values[line[..line.IndexOf('=')].Trim()] = line[(line.IndexOf('=') + 1)..].Trim();
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            All.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) =>
            All.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void DeleteAll()
        {
            All.Clear();
            Save();
        }

        static void Set(string key, string value)
        {
            All[key] = value;
            Save();
        }

        static void Save()
        {
            if (FileName != null)
            {
                File.WriteAllLines(FileName, All.Select(p => p.Key + "=" + p.Value));
            }
        }
    }
}
