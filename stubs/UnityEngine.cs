// A plain stand-in for the Unity engine: only the members that the scripts call, so that they
// build and run without Unity. Members marked "host side" are for the example host alone.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { Escape }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public class Object
    {
        public virtual string name { get; set; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // This stub makes only a bare object with the clone name and the given pose, while
            // Unity also copies the original's components and children.
            var copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>(); // host side: the scene
        internal bool keep;
        internal bool kept => keep || transform.parent != null && transform.parent.gameObject.kept;
        readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => all.Find(g => g.name == name);

        /// <summary>Calls the named method, private ones too, on every script of this object.</summary>
        public void SendMessage(string methodName)
        {
            // A script without the method is skipped silently here, while Unity by default logs an
            // error when no script receives the message.
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
                script.Call(methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public Vector3 position
        {
            // This stub adds only the parent's position and ignores parent rotation and scale,
            // which Unity applies.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform FindChild(string name) => GameObject.all.Find(g => g.transform.parent == this && g.name == name)?.transform;
    }

    public class MonoBehaviour : Component
    {
        static readonly List<(float time, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();

        public static void print(object message) => Console.WriteLine(message);

        public void Invoke(string methodName, float time) => invokes.Add((Time.time + time, this, methodName));

        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.target == this && i.method == methodName);

        internal void Call(string methodName) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

        /// <summary>Host side: runs the Invokes that are due, on objects still in the scene.</summary>
        internal static void RunDueInvokes()
        {
            foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (GameObject.all.Contains(due.target.gameObject)) due.target.Call(due.method);
            }
        }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioSource : Component
    {
        public void Play() => Console.WriteLine("play " + name);
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>Reads an XML file from the Resources folder beside the build output.</summary>
        public static Object Load(string path) =>
            new TextAsset { name = path, text = System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml")) };
    }

    /// <summary>Held in memory: a missing key gives 0 or the empty string, as in Unity.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        static T Get<T>(string key, T missing) => prefs.TryGetValue(key, out var value) && value is T found ? found : missing;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static int GetInt(string key) => Get(key, 0);
        public static float GetFloat(string key) => Get(key, 0f);
        public static string GetString(string key) => Get(key, "");
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
        /// <summary>
        /// Does nothing here, while Unity writes the prefs to disk.
        /// </summary>
        public static void Save() { }
    }

    public static class Application
    {
        internal static string levelToLoad; // host side: loaded after the frame
        internal static bool quitting; // host side

        public static string loadedLevelName { get; internal set; }
        public static void LoadLevel(string name) => levelToLoad = name;
        /// <summary>
        /// Only sets a flag for the host, while Unity closes the running player.
        /// </summary>
        public static void Quit() => quitting = true;
        /// <summary>
        /// Prints the address instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }

    public static class Input
    {
        internal static KeyCode? keyDown; // host side: held down for one frame
        public static bool GetKeyDown(KeyCode key) => keyDown == key;
    }

    public static class Time
    {
        internal static float time; // host side: game time so far
        /// <summary>
        /// A fixed frame length, unlike Unity, where it is the measured time of the last frame.
        /// </summary>
        public static float deltaTime => 0.125f;
    }
}
