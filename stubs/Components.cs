// Stand-in for Unity's built-in components and assets (camera, 2D physics body and collider,
// renderers, sprite, material, light, animator, audio), written from what the game scripts call;
// not Unity's code. Nothing is drawn or heard: each keeps the state that a player would see or hear.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>A screen pixel in the world seen by this orthographic camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = orthographicSize, halfWidth = orthographicSize * Screen.width / Screen.height;
            var centre = transform.position;
            return new Vector3(centre.x + (position.x / Screen.width * 2 - 1) * halfWidth,
                centre.y + (position.y / Screen.height * 2 - 1) * halfHeight, centre.z + position.z);
        }
    }

    /// <summary>Its velocity moves its object each frame.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
    }

    public class Sprite : Object
    {
        /// <summary>A blank placeholder (not in Unity).</summary>
        public Sprite(string name) => this.name = name;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public void SetColor(string name, Color value)
        {
            if (name == "_Color")
            {
                color = value;
            }
        }
    }

    public class TrailRenderer : Component
    {
        public Material material = new Material();
    }

    public class Light : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        /// <summary>The parameters set so far (not in Unity), a trigger as "trigger".</summary>
        public readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        public void SetBool(string name, bool value) => values[name] = value;

        public void SetTrigger(string name) => values[name] = "trigger";
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>How many times Play was called (not in Unity).</summary>
        public int plays;

        public void Play()
        {
            isPlaying = true;
            plays++;
        }

        public void Stop() => isPlaying = false;
    }

    public enum FFTWindow
    {
        Hamming
    }

    public static class AudioListener
    {
        /// <summary>What the audio device's spectrum holds, set by the host (not in Unity); the rest is 0.</summary>
        public static float[] spectrum = new float[0];

        public static float[] GetSpectrumData(int numSamples, int channel, FFTWindow window)
        {
            var samples = new float[numSamples];
            System.Array.Copy(spectrum, samples, System.Math.Min(numSamples, spectrum.Length));
            return samples;
        }
    }
}
