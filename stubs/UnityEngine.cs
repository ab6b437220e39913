// Stand-in for the Unity engine (UnityEngine), not rebuilt: the members the game's scripts call,
// and the player loop that the engine runs (Awake, OnEnable, Start, Update, coroutines, pause/quit).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Base of engine objects. As in Unity, an object destroyed with its scene compares equal to null.</summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        public Object() { }
        public Object(string name) { this.name = name; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }
    }

    public class GameObject : Object
    {
        public readonly Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;

        public GameObject() : this("GameObject") { }
        public GameObject(string name) : base(name) { transform.name = name; }

        /// <summary>
        /// Only the flag changes here, unlike Unity, where SetActive also sends OnEnable or
        /// OnDisable to the object's behaviours; in this stub, Frame skips Start and Update for an
        /// inactive object but sends nothing else.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        /// <summary>Adds a behaviour to the scene's player loop; it wakes when the loop wakes the scene.</summary>
        public Component AddComponent(Type type)
        {
            // Unity runs Awake and OnEnable inside AddComponent when the GameObject is active;
            // this stub only queues the behaviour, and those messages come when PlayerLoop.Awake
            // is called.
            var component = (Component)Activator.CreateInstance(type);
            component.name = name;
            component.gameObject = this;
            if (component is MonoBehaviour behaviour) PlayerLoop.Add(behaviour);
            return component;
        }
    }

    public class Component : Object
    {
        private GameObject owner;
        public GameObject gameObject
        {
            get { return owner ?? (owner = new GameObject(name)); }
            internal set { owner = value; }
        }
        public virtual Transform transform { get { return gameObject.transform; } }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public override Transform transform { get { return this; } }

        public void Translate(float x, float y, float z)
        {
            localPosition = new Vector3(localPosition.x + x, localPosition.y + y, localPosition.z + z);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting this field sends no OnEnable or OnDisable in this stub, unlike Unity; here it
        /// only decides whether Start and Update run in Frame.
        /// </summary>
        public bool enabled = true;
    }

    /// <summary>A game script. Coroutines are started and stopped by method name, as the scripts do.</summary>
    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(string methodName)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
                ?? throw new MissingMethodException(GetType().Name, methodName);
            PlayerLoop.StartCoroutine(this, methodName, (IEnumerator)method.Invoke(this, null));
        }

        public void StopCoroutine(string methodName) { PlayerLoop.StopCoroutine(this, methodName); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y;
            float distance = (float)Math.Sqrt(dx * dx + dy * dy);
            if (distance <= maxDistanceDelta || distance == 0f) return target;
            return new Vector2(current.x + dx / distance * maxDistanceDelta, current.y + dy / distance * maxDistanceDelta);
        }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object other) { return other is Vector3 v && v == this; }
        public override int GetHashCode() { return (x, y, z).GetHashCode(); }
        public override string ToString() { return FormattableString.Invariant($"({x}, {y}, {z})"); }
    }

    public struct Color
    {
        public float r, g, b, a;
    }

    public static class Mathf
    {
        public static float Round(float f) { return (float)Math.Round(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();
        public static void InitState(int seed) { generator = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>Where logs go; the host or a test may point it elsewhere.</summary>
        public static Action<string> output = Console.Error.WriteLine;
        public static void Log(object message) { output?.Invoke(message?.ToString()); }
    }

    public enum RuntimePlatform { Android, IPhonePlayer, LinuxPlayer }

    public static class Application
    {
        public static string persistentDataPath = ".";
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static int targetFrameRate = -1;
        public static string version = "1.8.10";
        public static bool quitRequested;
        /// <summary>
        /// This stub opens nothing: by default it writes the link to standard output, where Unity
        /// would hand it to the system.
        /// </summary>
        public static Action<string> urlOpened = url => Console.WriteLine("OpenURL " + url);

        public static void OpenURL(string url) { urlOpened?.Invoke(url); }
        /// <summary>
        /// Unlike Unity, this only sets quitRequested: nothing closes and no OnApplicationQuit is
        /// sent; PlayerLoop.SendApplicationQuit sends that instead.
        /// </summary>
        public static void Quit() { quitRequested = true; }
    }

    public enum KeyCode { Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    /// <summary>Input for the current frame, fed by the host; cleared after each frame.</summary>
    public static class Input
    {
        internal static readonly List<KeyCode> keysDown = new List<KeyCode>();
        internal static readonly List<Touch> touches = new List<Touch>();

        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        public static void AddTouch(Touch touch) { touches.Add(touch); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public AudioClip clip;
        public void Play() { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute { }

    /// <summary>
    /// The engine's player loop for one scene at a time: wakes the behaviours, runs frames (Start,
    /// Update while the GameObject is active, then coroutines whose wait is over) and sends the
    /// application's pause and quit. An exception in a script is logged and the loop goes on, as
    /// in Unity; Errors keeps them.
    /// </summary>
    public static class PlayerLoop
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public float resumeAt;
            public int frame;
            public bool stopped;
        }

        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static int frameCount;
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Drops the current scene: its behaviours get OnDisable, are destroyed and their coroutines end.</summary>
        public static void NewScene()
        {
            foreach (var behaviour in behaviours)
            {
                Call(behaviour, "OnDisable");
                behaviour.destroyed = true;
            }
            behaviours.Clear();
            started.Clear();
            routines.Clear();
            Errors.Clear();
            Input.keysDown.Clear();
            Input.touches.Clear();
            Application.quitRequested = false;
        }

        internal static void Add(MonoBehaviour behaviour) { behaviours.Add(behaviour); }

        /// <summary>Awake and OnEnable for each behaviour in the given order, then OnApplicationPause(false), as Unity sends at start.</summary>
        public static void Awake(IEnumerable<MonoBehaviour> order)
        {
            foreach (var behaviour in order)
            {
                Call(behaviour, "Awake");
                Call(behaviour, "OnEnable");
            }
            SendApplicationPause(false);
        }

        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (var behaviour in behaviours.ToArray())
            {
                if (!Active(behaviour) || !started.Add(behaviour)) continue;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in behaviours.ToArray())
            {
                if (Active(behaviour)) Call(behaviour, "Update");
            }
            foreach (var routine in routines.ToArray())
            {
                // Coroutines keep running here while their GameObject is inactive or their
                // behaviour is disabled; Unity stops a behaviour's coroutines when its GameObject
                // is deactivated.
                if (!routine.stopped && routine.frame < frameCount && routine.resumeAt <= Time.time) Step(routine);
            }
            routines.RemoveAll(r => r.stopped);
            Input.keysDown.Clear();
            Input.touches.Clear();
        }

        public static void SendApplicationPause(bool pause)
        {
            foreach (var behaviour in behaviours.ToArray()) Call(behaviour, "OnApplicationPause", pause);
        }

        public static void SendApplicationQuit()
        {
            foreach (var behaviour in behaviours.ToArray()) Call(behaviour, "OnApplicationQuit");
        }

        internal static void StartCoroutine(MonoBehaviour owner, string name, IEnumerator body)
        {
            var routine = new Routine { owner = owner, name = name, body = body };
            routines.Add(routine);
            Step(routine);
        }

        internal static void StopCoroutine(MonoBehaviour owner, string name)
        {
            foreach (var routine in routines)
            {
                if (routine.owner == owner && routine.name == name) routine.stopped = true;
            }
        }

        private static bool Active(MonoBehaviour behaviour) { return behaviour.enabled && behaviour.gameObject.activeSelf; }

        private static void Step(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext())
                {
                    routine.stopped = true;
                    return;
                }
            }
            catch (Exception e)
            {
                routine.stopped = true;
                Report(e);
                return;
            }
            routine.frame = frameCount;
            routine.resumeAt = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time;
        }

        private static void Call(MonoBehaviour behaviour, string message, params object[] args)
        {
            var types = Array.ConvertAll(args, a => a.GetType());
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
            if (method == null) return;
            try
            {
                method.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        private static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.Log(e.ToString());
        }
    }
}
