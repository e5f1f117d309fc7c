// Stand-in for the Unity engine: the members src/ calls and the frame loop. No renderer, no physics solver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) => (this.r, this.g, this.b, this.a) = (r, g, b, a);

        public static Color HSVToRGB(float H, float S, float V)
        {
            float Channel(float n)
            {
                float k = (n + H * 6f) % 6f;
                return V - V * S * Math.Clamp(Math.Min(k, 4f - k), 0f, 1f);
            }
            return new Color(Channel(5f), Channel(3f), Channel(1f));
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    }

    public static class Random
    {
        public static int Range(int minInclusive, int maxExclusive) => System.Random.Shared.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 here; in Unity, deltaTime is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Set by the host for the current frame.
    public static class Input
    {
        public static float horizontal;
        public static bool mouseButton0;
        public static float GetAxisRaw(string axisName) => axisName == "Horizontal" ? horizontal : 0f;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButton0;
    }

    public class Sprite
    {
        public string name;
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1f, 1f, 1f);
        public Sprite sprite;
        public int sortingOrder;
        public bool flipX, flipY;
    }

    public class Collider2D : Component { }

    public class Rigidbody2D : Component
    {
        public Vector3 velocity;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => flags[name] = value;
        public bool GetBool(string name) => flags.GetValueOrDefault(name);
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            // Whatever is yielded is ignored here, so each yield resumes on the next frame; Unity
            // honours yield instructions such as waiting for seconds.
            if (routine.MoveNext())
            {
                Engine.coroutines.Add(routine);
            }
        }
    }

    public class GameObject
    {
        public int layer;
        public readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;
        public Transform transform { get; } = new Transform();

        public GameObject(params Type[] types)
        {
            foreach (Type type in types)
            {
                Component component = (Component)Activator.CreateInstance(type);
                component.gameObject = this;
                components.Add(component);
            }
            Engine.scene.Add(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Only flips the flag here; Unity also calls OnEnable or OnDisable and stops the object's
        /// coroutines, while coroutines here keep running.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
    }

    // The engine's frame loop: Start once, FixedUpdate, the host's physics step, Update, then coroutines.
    public static class Engine
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        static readonly HashSet<Component> started = new HashSet<Component>();

        public static void Clear()
        {
            scene.Clear();
            coroutines.Clear();
            started.Clear();
        }

        public static void Frame(Action physicsStep)
        {
            SendAll(Scripts().Where(started.Add), "Start");
            // FixedUpdate runs exactly once per frame here; Unity runs it zero or more times,
            // depending on elapsed time.
            SendAll(Scripts(), "FixedUpdate");
            physicsStep();
            SendAll(Scripts(), "Update");
            coroutines.RemoveAll(routine => !routine.MoveNext());
        }

        static IEnumerable<MonoBehaviour> Scripts() => scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>());

        public static void Send(GameObject gameObject, string message, params object[] args) =>
            SendAll(gameObject.components.OfType<MonoBehaviour>(), message, args);

        // Reaches private methods too, as Unity's messages do.
        static void SendAll(IEnumerable<MonoBehaviour> scripts, string message, params object[] args)
        {
            foreach (MonoBehaviour script in scripts)
            {
                script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host loads it at the end of the frame.
        public static string loading;
        public static void LoadScene(string sceneName) => loading = sceneName;
    }
}
