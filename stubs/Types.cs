// Stand-in for Unity's value types and helpers (Vector2, Vector3, Color, Mathf, Random), written
// from what the game scripts call; not Unity's code.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Value structs and helpers for vectors, colours, interpolation and random numbers; each Lerp
    /// goes through Mathf.Lerp and each ToString formats through Vector3.Format.
    /// </summary>
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override string ToString() => "(" + Vector3.Format(x) + ", " + Vector3.Format(y) + ")";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) =>
            new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));

        public override string ToString() => "(" + Format(x) + ", " + Format(y) + ", " + Format(z) + ")";

        /// <summary>
        /// Two decimals at most with trailing zeros dropped, so 1 prints "1", while Unity's vector
        /// and colour ToString print fixed decimals.
        /// </summary>
        internal static string Format(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color blue => new Color(0, 0, 1);
        public static Color green => new Color(0, 1, 0);
        public static Color white => new Color(1, 1, 1);

        public static Color Lerp(Color a, Color b, float t) =>
            new Color(Mathf.Lerp(a.r, b.r, t), Mathf.Lerp(a.g, b.g, t), Mathf.Lerp(a.b, b.b, t), Mathf.Lerp(a.a, b.a, t));

        public override string ToString() =>
            "RGBA(" + Vector3.Format(r) + ", " + Vector3.Format(g) + ", " + Vector3.Format(b) + ", " + Vector3.Format(a) + ")";
    }

    public static class Mathf
    {
        /// <summary>From a to b by t, with t clamped to 0..1.</summary>
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>0 to 1, both included.</summary>
        public static float value => source.Next(0, (1 << 24) + 1) / (float)(1 << 24);

        /// <summary>min to max, both included.</summary>
        public static float Range(float min, float max) => min + (max - min) * value;

        /// <summary>min included, max left out; a min above max gives max left out, min included.</summary>
        public static int Range(int min, int max) => min == max ? min : min + (int)(source.NextDouble() * (max - min));
    }
}
