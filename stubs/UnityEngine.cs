// Stand-in for the Unity 4 engine: the members the scripts call, and Engine, the host's frame loop.
// No screen or speakers here: it prints a line for each thing a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static (string name, Action build)[] levels;
        public static List<GameObject> objects = new List<GameObject>();
        public static bool quit;
        internal static bool building;
        internal static string pending;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), last = keys;
        internal static float[] click;
        static double now;
        static List<(IEnumerator it, double until)> routines = new List<(IEnumerator, double)>();

        public static void Load(string name)
        {
            pending = null;
            objects.Clear();
            routines.Clear();
            Application.loadedLevel = Array.FindIndex(levels, l => l.name == name);
            Console.WriteLine("level " + name);
            building = true;
            levels[Application.loadedLevel].build();
            building = false;
            Starts();
        }

        // One frame of the given real seconds, with the keys held and the click (x, y from the top left) in it.
        public static void Frame(float seconds, KeyCode[] held = null, float[] at = null)
        {
            keys = new HashSet<KeyCode>(held ?? new KeyCode[0]);
            click = at;
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            Starts();
            Each("Update");
            foreach (var r in routines.ToArray())
                if (r.until <= now) { routines.Remove(r); Step(r.it); }
            Each("LateUpdate");
            Each("OnGUI");
            last = keys;
            if (pending != null) Load(pending);
        }

        static MonoBehaviour[] Scripts()
        {
            return objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToArray();
        }

        static void Starts()
        {
            foreach (var b in Scripts())
                if (!b.started) { b.started = true; Call(b, "Start"); }
        }

        static void Each(string message)
        {
            foreach (var b in Scripts()) Call(b, message);
        }

        internal static void Step(IEnumerator it)
        {
            if (it.MoveNext()) routines.Add((it, now + ((it.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        internal static bool Call(MonoBehaviour b, string message, object value = null)
        {
            var m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return false;
            if (m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }) is IEnumerator e) b.StartCoroutine(e);
            return true;
        }
    }

    public class Object
    {
        public string name;
        bool destroyed;

        /// <summary>
        /// In this stub a destroyed GameObject only tests false: it stays in Engine.objects and its
        /// scripts keep receiving Update. Unity removes the object at the end of the frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            o.destroyed = true;
            if (o is Component c) c.gameObject.components.Remove(c);
        }

        public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public string tag;
        public bool active { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public void SetActive(bool value)
        {
            if (value != active && !Engine.building) Console.WriteLine((value ? "shown " : "hidden ") + name);
            active = value;
        }

        public void SendMessage(string message, object value = null)
        {
            if (components.OfType<MonoBehaviour>().ToArray().Count(b => Engine.Call(b, message, value)) == 0)
                Console.WriteLine("SendMessage " + message + " has no receiver!");
        }

        public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.Find(o => o.tag == tag); }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) { Engine.Step(routine); }
    }

    public class Transform : Component
    {
        public Vector3 position, eulerAngles;

        public void Rotate(Vector3 degrees) { eulerAngles = eulerAngles + degrees; }

        public void LookAt(Vector3 point)
        {
            var d = point - position;
            eulerAngles = new Vector3(-(float)Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)), (float)Math.Atan2(d.x, d.z), 0) * Mathf.Rad2Deg;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// This stub's Camera has no field of view, so the projection always uses 60 degrees
        /// vertically, whereas Unity uses the camera's fieldOfView.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = 2 * p.z * (float)Math.Tan(Math.PI / 6), w = h * Screen.width / Screen.height;
            var e = transform.eulerAngles;
            return transform.position + Quaternion.Euler(e.x, e.y, e.z) * new Vector3((p.x / Screen.width - 0.5f) * w, (p.y / Screen.height - 0.5f) * h, p.z);
        }
    }

    public class TextMesh : Component
    {
        string shown = "";

        public string text
        {
            get { return shown; }
            set { if (value != shown) Console.WriteLine(gameObject.name + ": " + value); shown = value; }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound " + clip.name); }
    }

    public class Collider : Component { }

    public struct RaycastHit { }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0, 0, 0), forward = new Vector3(0, 0, 1);

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
        public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        // Unity's order: about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) { return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z); }

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            float s = (float)Math.Sin(degrees * Mathf.Deg2Rad / 2);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(degrees * Mathf.Deg2Rad / 2));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                                  a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var p = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(p.x, p.y, p.z);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public enum KeyCode { Escape, F12 }

    public static class Mathf
    {
        public const float Deg2Rad = (float)Math.PI / 180, Rad2Deg = 180 / (float)Math.PI;

        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static float Clamp01(float t) { return Math.Max(0, Math.Min(1, t)); }
        public static int Clamp(int value, int min, int max) { return Math.Max(min, Math.Min(max, value)); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Time
    {
        public static float deltaTime, timeScale = 1;
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) { return Engine.keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key) && !Engine.last.Contains(key); }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 800 by 480 here, whereas Unity reports the real display or
        /// window.
        /// </summary>
        public static int width = 800, height = 480, sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class GUI
    {
        /// <summary>
        /// Draws nothing: it returns true in any frame whose click, measured from the top left,
        /// falls inside the rect. Unity draws a button and returns true when the user clicks it.
        /// </summary>
        public static bool Button(Rect r, string text)
        {
            var c = Engine.click;
            return c != null && c[0] >= r.x && c[0] < r.x + r.width && c[1] >= r.y && c[1] < r.y + r.height;
        }
    }

    public static class Application
    {
        public static int loadedLevel;

        public static void LoadLevel(string name) { Engine.pending = name; }
        public static void LoadLevel(int index) { Engine.pending = Engine.levels[index].name; }
        public static void CaptureScreenshot(string file) { Console.WriteLine("screenshot " + file); }
        public static void OpenURL(string url) { Console.WriteLine("page " + url); }
        public static void Quit() { Console.WriteLine("quit"); Engine.quit = true; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the life of the process, whereas Unity writes
        /// them to storage that outlasts the program.
        /// </summary>
        static Dictionary<string, float> saved = new Dictionary<string, float>();

        public static int GetInt(string key) { return (int)GetFloat(key); }
        public static void SetInt(string key, int value) { saved[key] = value; }
        public static float GetFloat(string key) { return saved.TryGetValue(key, out var v) ? v : 0; }
        public static void SetFloat(string key, float value) { saved[key] = value; }
    }
}
