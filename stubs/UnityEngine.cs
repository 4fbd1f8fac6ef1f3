// A plain stand-in for the Unity engine (UnityEngine and UnityEngine.SceneManagement): the members that
// src/ calls, and the few that the example host uses to play the engine's part. There is no rendering,
// physics or sound here; a body only holds what it is given, and a camera only names the main one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Takes a live object out at once and calls its components' OnDestroy.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject && GameObject.all.Remove(gameObject))
            {
                GameObject.kept.Remove(gameObject);
                gameObject.SendMessage("OnDestroy", null, SendMessageOptions.DontRequireReceiver);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject.kept.Add((GameObject)target);
        }

        public static T FindAnyObjectByType<T>() where T : Object
        {
            return GameObject.all.Where(g => g.activeSelf).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        private readonly List<Component> components = new List<Component>();

        /// <summary>Every live object, in the order it was made.</summary>
        public static IReadOnlyList<GameObject> live => all;

        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            all.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>A Transform added here, such as a RectTransform, becomes the object's transform.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            if (component is Transform newTransform)
            {
                components.Remove(transform);
                transform = newTransform;
            }
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the method, whatever its access, on each component that has it.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            var received = false;
            foreach (var component in components.ToArray())
            {
                var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null) continue;
                received = true;
                var arguments = method.GetParameters().Length == 0 ? null : new[] { value };
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                throw new ArgumentException("SendMessage " + methodName + " has no receiver on " + name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        public Vector3 position;
    }

    /// <summary>A rect in screen pixels: position is its centre and sizeDelta its size.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public static class RectTransformUtility
    {
        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
        {
            return Math.Abs(screenPoint.x - rect.position.x) <= rect.sizeDelta.x / 2
                && Math.Abs(screenPoint.y - rect.position.y) <= rect.sizeDelta.y / 2;
        }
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

        public static Vector3 left => new Vector3(-1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => FormattableString.Invariant($"({x}, {y}, {z})");
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public class Rigidbody : Component
    {
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public class Rigidbody2D : Component
    {
        public float angularVelocity;

        public void AddTorque(float torque) => angularVelocity += torque;
    }

    public struct Ray
    {
        public Vector3 origin;

        public Ray(Vector3 origin)
        {
            this.origin = origin;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The camera on the first live, active object tagged "MainCamera".</summary>
        public static Camera main => GameObject.all.Where(g => g.activeSelf && g.CompareTag("MainCamera"))
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>A ray from the screen point, one pixel to a world unit, starting at the camera.</summary>
        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position + position);
    }

    public class Collider2D : Behaviour { }

    public class Collision2D
    {
        public Collision2D(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>A touch screen's one finger, as the host sets it for a frame.</summary>
    public static class Input
    {
        public static bool touching;
        public static Vector3 mousePosition;

        public static bool GetMouseButton(int button) => button == 0 && touching;

        // A touch lasts one frame here, so it is always new in the frame it is held.
        public static bool GetMouseButtonDown(int button) => button == 0 && touching;
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    /// <summary>Integer prefs, written by Save to PlayerPrefs.txt in the working directory and read back at the next start.</summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static readonly Dictionary<string, int> values = File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;

        public static void Save() => File.WriteAllLines(FileName, values.Select(p => p.Key + "=" + p.Value));

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static Scene active;

        /// <summary>Raised when a scene is loaded; the host builds the scene's objects here.</summary>
        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() => active;

        /// <summary>Destroys every live object not kept by DontDestroyOnLoad, then loads the scene; a reload counts too.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var gameObject in GameObject.all.Where(g => !GameObject.kept.Contains(g)).ToArray())
                Object.Destroy(gameObject);
            active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(active);
        }
    }
}
