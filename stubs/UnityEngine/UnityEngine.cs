// A stand-in for the Unity engine, which these machines lack. It holds only the members that the
// scripts in src/ and the player call, and the little that running them needs: frames, plain 2D
// physics, PlayerPrefs in a file, and sounds printed instead of played.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.position = position;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                component.CopyTo(copy);
            }
            return copy;
        }

        /// <summary>
        /// Removes the object from the scene list at once, whereas Unity destroys it only after the
        /// current update loop.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            Engine.Objects.Remove(obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag and sends no OnEnable or OnDisable, unlike Unity's SetActive.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        public bool CompareTag(string value) => tag == value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal void CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            owner.components.Add(copy);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 down => new Vector2(0, -1);

        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    /// <summary>
    /// Keeps its values in the file at FilePath, which the player sets, as Unity keeps them per user.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string FilePath;

        static Dictionary<string, string> Read() => File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        /// <summary>
        /// Every Set rewrites the whole file at once, whereas Unity keeps changes in memory until
        /// PlayerPrefs.Save or quitting.
        /// </summary>
        static void Write(string key, IFormattable value)
        {
            var values = Read();
            values[key] = value.ToString(null, CultureInfo.InvariantCulture);
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));
        }

        public static float GetFloat(string key, float defaultValue = 0) =>
            Read().TryGetValue(key, out var s) ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) =>
            Read().TryGetValue(key, out var s) ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;

        public static void SetFloat(string key, float value) => Write(key, value);

        public static void SetInt(string key, int value) => Write(key, value);
    }

    /// <summary>A blank placeholder for a sound; only its name is kept.</summary>
    public class AudioClip : Object
    {
    }

    /// <summary>Stands in for the sound device: it prints each clip's name as it plays.</summary>
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Console.WriteLine("Sound: " + clip.name);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    /// <summary>A trigger: a box of size 1 around its object.</summary>
    public class Collider2D : Component
    {
    }

    /// <summary>
    /// The host's part: the scene's objects, a frame (Start once, then FixedUpdate, one physics
    /// step and Update, on the behaviours of shown objects), and the quit.
    /// </summary>
    public static class Engine
    {
        public const int FramesPerSecond = 60;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void Frame()
        {
            var live = Behaviours(Objects.Where(o => o.activeInHierarchy));
            foreach (var behaviour in live.Where(b => started.Add(b)).ToList())
            {
                Send(behaviour, "Start");
            }
            live.ForEach(b => Send(b, "FixedUpdate"));
            PhysicsStep();
            live.ForEach(b => Send(b, "Update"));
        }

        public static void Quit()
        {
            Behaviours(Objects).ForEach(b => Send(b, "OnApplicationQuit"));
        }

        static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> objects) =>
            objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // An exception leaves the frame unfinished and reaches the caller, whereas Unity logs
            // an exception from such a message and goes on with the frame.
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static void PhysicsStep()
        {
            var shown = Objects.Where(o => o.activeInHierarchy).ToList();
            foreach (var body in shown.Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r != null))
            {
                // Velocity alone moves a body and there is no gravity, unlike Unity, where a
                // Rigidbody2D falls under gravity by default.
                body.transform.position.x += body.velocity.x / FramesPerSecond;
                body.transform.position.y += body.velocity.y / FramesPerSecond;
            }
            var colliders = shown.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Vector3 a = colliders[i].transform.position, b = colliders[j].transform.position;
                    if (Math.Abs(a.x - b.x) >= 1 || Math.Abs(a.y - b.y) >= 1)
                    {
                        touching.Remove((colliders[i], colliders[j]));
                    }
                    else if (touching.Add((colliders[i], colliders[j])))
                    {
                        Behaviours(new[] { colliders[j].gameObject }).ForEach(m => Send(m, "OnTriggerEnter2D", colliders[i]));
                        Behaviours(new[] { colliders[i].gameObject }).ForEach(m => Send(m, "OnTriggerEnter2D", colliders[j]));
                    }
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scenes in the build settings: the player registers a loader for each.</summary>
        public static readonly Dictionary<string, Action> Loaders = new Dictionary<string, Action>();

        public static void LoadScene(string sceneName)
        {
            if (!Loaders.TryGetValue(sceneName, out var load))
            {
                throw new ArgumentException("Scene '" + sceneName + "' is not in the build settings.");
            }
            // The scene changes at once, inside the caller's frame, whereas Unity completes
            // LoadScene on the next frame.
            Engine.Objects.Clear();
            load();
        }
    }
}
