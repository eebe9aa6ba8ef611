// Stand-in for the Unity engine (UnityEngine): only the members the game's scripts call, plus
// Runner, which does the engine's part of running frames for the host. Unity is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Marks the object and its components destroyed at once, whereas Unity waits until the end
        /// of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                foreach (Component component in gameObject.components)
                    component.destroyed = true;
                foreach (Transform child in gameObject.transform.children)
                    Destroy(child.gameObject);
            }
        }

        /// <summary>
        /// Does nothing here, whereas Unity keeps the object alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) { }

        // Copies the object tree and each component's fields, under parent.
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            // Awake of the copy runs only at the next Runner.Frame, whereas Unity runs it inside
            // Instantiate for an active copy.
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.active = original.active;
            copy.transform.SetParent(parent);
            foreach (Component component in original.components.Skip(1))
            {
                Component clone = (Component)component.MemberwiseClone();
                if (clone is MonoBehaviour behaviour)
                    behaviour.state = 0;
                copy.Add(clone);
            }
            foreach (Transform child in original.transform.children)
                Instantiate(child.gameObject, copy.transform);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal bool active = true;
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            // Every transform is a RectTransform, so UI and world objects share one kind.
            transform = Add(new RectTransform());
            Runner.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag, whereas Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => active = value;
        public T AddComponent<T>() where T : Component, new() => Add(new T());
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Itself first, then its active children, depth first.
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null && child.gameObject.activeSelf)
                    found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public void SendMessage(string method)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                Runner.Call(behaviour, method);
        }

        internal T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                Runner.behaviours.Add(behaviour);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // 0: Awake not run yet, 1: Start not run yet, 2: started.
        internal int state;

        public void StartCoroutine(IEnumerator routine) => Runner.Resume(this, routine);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        /// <summary>
        /// position and localPosition are separate fields here, so setting one leaves the other;
        /// Unity derives one from the other through the parent.
        /// </summary>
        public Vector3 position, localPosition, localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class RectTransform : Transform { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        /// <summary>
        /// Left at all zeros here, while Unity's identity is (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Kept in a file in the working folder, so a later start reads what an earlier one saved.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.json";
        static Dictionary<string, string> prefs = File.Exists(file)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
            : new Dictionary<string, string>();

        static void Set(string key, string value)
        {
            // Every set rewrites the file at once, whereas Unity keeps changes in memory until
            // Save or quit.
            prefs[key] = value;
            File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }

        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static int GetInt(string key) => prefs.TryGetValue(key, out string value) ? int.Parse(value) : 0;
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static string GetString(string key) => prefs.TryGetValue(key, out string value) ? value : "";
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteAll()
        {
            prefs.Clear();
            File.Delete(file);
        }
    }

    // Public fields, as the engine serialises them.
    public static class JsonUtility
    {
        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// Public properties are written as well, whereas Unity's JsonUtility writes only
        /// serialisable fields.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint = false) =>
            JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions(options) { WriteIndented = prettyPrint });
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// A plain flag here that stays true after Play; in Unity, isPlaying is read-only and turns
        /// false when a clip ends.
        /// </summary>
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    // Host-facing, not an engine class: builds no scene, but runs its frames.
    public static class Runner
    {
        static float time;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<(MonoBehaviour owner, IEnumerator routine, float until)> waiting = new List<(MonoBehaviour, IEnumerator, float)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Destroys every object, as when the process ends, so a new scene can be built.
        public static void Clear()
        {
            foreach (GameObject gameObject in objects)
                Object.Destroy(gameObject);
            objects.Clear();
            behaviours.Clear();
            waiting.Clear();
        }

        // Awake, then Start, for new components on active objects in the order they were added;
        // Update; then the coroutines whose wait is over.
        public static void Frame(float seconds)
        {
            time += seconds;
            behaviours.RemoveAll(behaviour => behaviour == null);
            MonoBehaviour[] list = behaviours.ToArray();
            string[] steps = { "Awake", "Start", "Update" };
            for (int step = 0; step < steps.Length; step++)
                foreach (MonoBehaviour behaviour in list)
                    if (behaviour != null && behaviour.gameObject.activeInHierarchy && behaviour.state == step)
                    {
                        behaviour.state = Math.Min(step + 1, 2);
                        Call(behaviour, steps[step]);
                    }
            foreach (var wait in waiting.Where(wait => time >= wait.until).ToArray())
            {
                waiting.Remove(wait);
                if (wait.owner != null)
                    Resume(wait.owner, wait.routine);
            }
        }

        // Runs the routine to its next yield; null waits a frame, WaitForSeconds its time.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        internal static void Call(MonoBehaviour behaviour, string name)
        {
            Type type = behaviour.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
                methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            method?.Invoke(behaviour, null);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour { }
}

// Only imported by the scripts; these namespaces hold nothing the scripts call.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
