// Stand-in for the Unity engine: the members that src/ calls, and Engine, the player loop that
// example/Program.cs steps.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public struct Quaternion
    {
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) => (this.x, this.y, this.z) = (x, y, z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Vector2
    {
        public float x, y;
        public static implicit operator Vector2(Vector3 v) => new Vector2 { x = v.x, y = v.y };
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float part = maxDistanceDelta / Distance(current, target);
            return part >= 1 ? target : new Vector2 { x = current.x + (target.x - current.x) * part, y = current.y + (target.y - current.y) * part };
        }
    }

    public static class Random
    {
        static readonly System.Random random = new();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    /// <summary>
    /// deltaTime is fixed here; Unity's is the measured length of the last frame.
    /// </summary>
    public static class Time
    {
        // 50 frames a second.
        public static float deltaTime => 0.02f;
    }

    public static class Input
    {
        /// <summary>
        /// A settable field here; in Unity, mousePosition is read-only and comes from the pointer.
        /// </summary>
        public static Vector3 mousePosition;
    }

    public static class Application
    {
        /// <summary>
        /// Sets a flag after which Engine.Frame does nothing; Unity instead closes the player.
        /// </summary>
        public static void Quit() => Engine.Quit = true;
    }

    public class Camera
    {
        /// <summary>
        /// ScreenToWorldPoint only shifts z, so screen x and y are world x and y; Unity maps pixels
        /// through the camera's projection.
        /// </summary>
        public static readonly Camera main = new();

        // The camera stands at z -10.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position + new Vector3(0, 0, -10);
    }

    public class Object
    {
        // An active copy at position, with copies of the original's components.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The copy is always active and gets no children; Unity keeps the original's active
            // state and clones its whole hierarchy.
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.position = position;
            foreach (var component in original.components.Skip(1))
            {
                copy.Add((Component)component.MemberwiseClone());
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform());
            Engine.Objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components[0];
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        /// <summary>
        /// A world position of its own: moving a parent does not move its children, as it would in
        /// Unity.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent;
        public Transform root => parent == null ? this : parent.root;
        public Transform GetChild(int index) => Engine.Objects.Select(o => o.transform).Where(t => t.parent == this).ElementAt(index);
    }

    // A circle.
    public class Collider2D : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Collision2D
    {
        public Transform transform;
    }

    // The player loop, and what the host sets: scenes, mouse button, serialized fields.
    public static class Engine
    {
        public static Action[] Scenes;
        public static readonly List<GameObject> Objects = new();
        public static bool MouseHeld, Quit;
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static int pendingScene = -1;
        static readonly HashSet<(Component, string)> called = new();
        static HashSet<(Collider2D, Collider2D)> touching = new();
        static bool wasHeld;
        static GameObject grabbed;

        public static void Set(object component, string field, object value) => component.GetType().GetField(field, Members).SetValue(component, value);

        public static void Frame()
        {
            if (Quit)
            {
                return;
            }
            Each("Awake");
            Each("Start");
            Each("FixedUpdate");
            var colliders = Objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            HashSet<(Collider2D, Collider2D)> now = new();
            foreach (var a in colliders)
            {
                foreach (var b in colliders.Where(b => b != a && Vector2.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius))
                {
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        bool trigger = a.isTrigger || b.isTrigger;
                        // Only enter messages are sent; Unity also sends Stay and Exit.
                        Send(a.gameObject, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? b : new Collision2D { transform = b.transform });
                    }
                }
            }
            touching = now;
            Vector2 pointer = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (MouseHeld && !wasHeld)
            {
                grabbed = colliders.FirstOrDefault(c => Vector2.Distance(c.transform.position, pointer) <= c.radius)?.gameObject;
            }
            Send(grabbed, MouseHeld ? wasHeld ? "OnMouseDrag" : "OnMouseDown" : wasHeld ? "OnMouseUp" : "");
            wasHeld = MouseHeld;
            Each("Update");
            if (pendingScene >= 0)
            {
                Objects.Clear();
                Scenes[pendingScene]();
                pendingScene = -1;
            }
        }

        static void Each(string message)
        {
            foreach (var gameObject in Objects.ToArray())
            {
                Send(gameObject, message);
            }
        }

        // Awake and Start are sent once a component.
        static void Send(GameObject target, string message, params object[] arguments)
        {
            foreach (var component in target?.components.ToArray() ?? new Component[0])
            {
                if (target.activeSelf && (message != "Awake" && message != "Start" || called.Add((component, message))))
                {
                    component.GetType().GetMethod(message, Members)?.Invoke(component, arguments);
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        float sliderValue;
        /// <summary>
        /// Clamped to a fixed 0 to 1; Unity clamps to minValue and maxValue, which default to 0 and
        /// 1.
        /// </summary>
        public float value { get => sliderValue; set => sliderValue = Math.Clamp(value, 0f, 1f); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loaded at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}

namespace UnityEngine.Rendering
{
}
