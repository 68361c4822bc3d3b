// Stand-in for the core of the Unity engine (UnityEngine.dll): objects, components, the frame
// loop with Start, Update, Invoke and coroutines, scene loading, Application, Time and Debug.
// It is not Unity's code: it is written from what the game scripts in src/ call, so that they run
// here as they do in Unity. The host (play/) drives it through the Engine class, which Unity has not.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>A copy of the object with its transform and copies of its components.</summary>
        public static Object Instantiate(Object original)
        {
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.SetActive(source.activeSelf);
            copy.components.Clear();
            foreach (var component in source.components)
            {
                copy.components.Add(component.CopyFor(copy));
            }
            return copy;
        }

        public static void Destroy(Object obj) => Engine.Destroy((GameObject)obj);

        public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).keep = true;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        static bool Alive(Object o) => o is not null && !o.destroyed;
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components[0];

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component
        {
            var component = Activator.CreateInstance<T>();
            component.gameObject = this;
            component.born = Engine.frame;
            if (component is Transform transform && components.Count > 0)
            {
                // Adding a RectTransform replaces the Transform, keeping where it was.
                transform.localPosition = this.transform.localPosition;
                transform.localScale = this.transform.localScale;
                transform.eulerAngles = this.transform.eulerAngles;
                components[0] = transform;
            }
            else
            {
                components.Add(component);
            }
            component.Awake();
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);

        /// <summary>Calls the method of that name, private ones too, on each component that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var component in components.ToArray())
            {
                received |= Engine.Call(component, methodName, value);
            }
            if (!received)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        internal int born;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual void Awake() { }

        internal virtual void OnDestroyed() { }

        internal Component CopyFor(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.born = Engine.frame;
            if (copy is MonoBehaviour script)
            {
                script.started = false;
            }
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Calls the method after time seconds of scaled time, at the earliest on the next frame.</summary>
        public void Invoke(string methodName, float time) => Engine.StartRoutine(this, InvokeLater(methodName, time), methodName);

        /// <summary>Cancels this script's pending Invokes of the method.</summary>
        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);

        IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName, null);
        }

        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        // Nothing has a parent here, so the world position is the local one.
        public Vector3 position { get => localPosition; set => localPosition = value; }

        /// <summary>Turns the transform by angle degrees about the z axis through point.</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            double radians = angle * axis.z * Math.PI / 180;
            float dx = position.x - point.x, dy = position.y - point.y;
            position = new Vector3(point.x + (float)(dx * Math.Cos(radians) - dy * Math.Sin(radians)),
                point.y + (float)(dx * Math.Sin(radians) + dy * Math.Cos(radians)), position.z);
            eulerAngles = new Vector3(eulerAngles.x, eulerAngles.y, eulerAngles.z + angle * axis.z);
        }
    }

    public class RectTransform : Transform
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.now;
        public static float timeScale = 1f;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.pending = name;

        public static void LoadLevel(int index) => Engine.pending = index;

        public static void Quit() => Engine.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// The host's side of the engine (not in Unity): it registers the scenes, makes prefabs and
    /// runs the frames.
    /// </summary>
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public double resumeAt;
            public string invoked;
        }

        /// <summary>The objects of the loaded scene and those kept from earlier ones, in the order made.</summary>
        public static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int frame;
        internal static double now;
        internal static object pending;

        /// <summary>Set by Application.Quit: the host ends.</summary>
        public static bool quit;

        /// <summary>Registers a scene under the next build index.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>An object that is not in the scene, for Instantiate to copy.</summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            Objects.Remove(prefab);
            return prefab;
        }

        /// <summary>Runs one frame of dt seconds, then any scene load that it asked for.</summary>
        public static void Frame(float dt)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            now += Time.deltaTime;
            var objects = Objects.ToArray();
            foreach (var body in objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<Rigidbody2D>()))
            {
                var p = body.transform.position;
                body.transform.position = new Vector3(p.x + body.velocity.x * Time.deltaTime, p.y + body.velocity.y * Time.deltaTime, p.z);
            }
            foreach (bool updating in new[] { false, true })
            {
                foreach (var o in objects)
                {
                    foreach (var script in o.GetComponents<MonoBehaviour>())
                    {
                        if (o.activeSelf && script.enabled && !script.destroyed && script.born < frame && script.started == updating)
                        {
                            script.started = true;
                            Call(script, updating ? "Update" : "Start", null);
                        }
                    }
                }
            }
            foreach (var routine in routines.ToArray())
            {
                if (routine.owner.destroyed)
                {
                    routines.Remove(routine);
                }
                else if (frame >= routine.frame && now + 1e-4 >= routine.resumeAt)
                {
                    Step(routine);
                }
            }
            if (pending != null)
            {
                var level = pending;
                pending = null;
                Load(level);
            }
        }

        /// <summary>Destroys every object but those kept on load, then builds the scene (a name or a build index).</summary>
        public static void Load(object level)
        {
            int index = level is int i ? i : scenes.FindIndex(s => s.name == (string)level);
            if (index < 0 || index >= scenes.Count)
            {
                Console.WriteLine("error: scene " + level + " is not in the build");
                return;
            }
            foreach (var o in Objects.Where(o => !o.keep).ToArray())
            {
                Destroy(o);
            }
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].name;
            scenes[index].build();
            Console.WriteLine("scene " + scenes[index].name);
        }

        internal static void Destroy(GameObject o)
        {
            if (o.destroyed)
            {
                return;
            }
            o.destroyed = true;
            Objects.Remove(o);
            foreach (var component in o.components)
            {
                component.destroyed = true;
                component.OnDestroyed();
                Call(component, "OnDestroy", null);
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps, string invoked = null)
        {
            var routine = new Routine { owner = owner, steps = steps, invoked = invoked };
            routines.Add(routine);
            Step(routine);
        }

        internal static void CancelInvoke(MonoBehaviour owner, string methodName) =>
            routines.RemoveAll(r => r.owner == owner && r.invoked == methodName);

        static void Step(Routine routine)
        {
            bool more;
            try
            {
                more = routine.steps.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frame + 1;
            routine.resumeAt = now + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        /// <summary>Calls a script's message, if it has one; what it throws is printed and the game goes on.</summary>
        internal static bool Call(Component target, string name, object value)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                method = methods[key] = target.GetType()
                    .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            }
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
            return true;
        }

        static void Report(Exception e) =>
            Console.WriteLine(e.GetType().Name + ": " + e.Message + " (in " + e.TargetSite?.DeclaringType?.Name + "." + e.TargetSite?.Name + ")");
    }
}
