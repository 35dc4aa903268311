// A plain stand-in for the Unity engine, not the engine itself: only the members that the game's
// scripts, the example and the tests call. It keeps one scene of GameObjects, calls Awake, Start
// and Update by name as the engine does, and runs a frame when its host calls Engine.Frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the stand-in: frames, input and the scene.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();

        public static void MoveMouse(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);

        /// <summary>The mouse button goes down in the next frame.</summary>
        public static void PressMouseButton(int button) => Input.buttonsDown.Add(button);

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && b.Runs))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && b.Runs))
            {
                behaviour.Send("Update");
            }
            Input.buttonsDown.Clear();
        }

        /// <summary>Destroys every object of the scene and resets time, input and cursor.</summary>
        public static void Clear()
        {
            foreach (GameObject gameObject in scene)
            {
                gameObject.destroyed = true;
                gameObject.components.ForEach(c => c.destroyed = true);
            }
            scene.Clear();
            Time.time = 0;
            Input.buttonsDown.Clear();
            Input.mousePosition = new Vector3(0, 0, 0);
            Cursor.visible = true;
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        private static bool Alive(Object o) => !(o is null) && !o.destroyed;

        // As in the engine, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>A copy of the object with copies of its components, as active as the original.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            // Components are copied field by field, so a field that refers to another component of
            // the original still refers to that original component, unlike Unity, which points
            // such references at the copy's own components.
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.SetActive(false);
            copy.components.Clear();
            foreach (Component component in original.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour) behaviour.awoken = behaviour.started = false;
                if (clone is Transform transform) copy.transform = transform;
                copy.components.Add(clone);
            }
            copy.SetActive(original.activeSelf);
            return copy;
        }

        /// <summary>
        /// Only each object's own active flag counts, so an object under an inactive parent is
        /// still found, unlike Unity.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.scene.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public Transform transform { get; internal set; }
        public bool activeSelf => active;

        /// <summary>
        /// Activation wakes each behaviour once, and OnEnable and OnDisable never run, unlike
        /// Unity, which calls them on every activation and deactivation.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value) components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Wake());
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        private Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (!components.Any(required.type.IsInstanceOfType)) AddComponent(required.type);
            }
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            if (component is Transform transform)
            {
                // A RectTransform takes the place of the Transform.
                if (this.transform != null)
                {
                    transform.parent = this.transform.parent;
                    transform.localPosition = this.transform.localPosition;
                    components.Remove(this.transform);
                }
                this.transform = transform;
            }
            components.Add(component);
            if (active && component is MonoBehaviour behaviour) behaviour.Wake();
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal bool Runs => !destroyed && gameObject.activeSelf && enabled;

        internal void Wake()
        {
            if (awoken) return;
            awoken = true;
            Send("Awake");
        }

        /// <summary>Calls the method of that name, whatever its access, as the engine does.</summary>
        internal void Send(string message)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        public Vector3 localPosition;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform = value;
                position = world;
            }
        }

        /// <summary>
        /// Points move by the parent's position only; rotation and scale play no part, unlike
        /// Unity's TransformPoint.
        /// </summary>
        public Vector3 TransformPoint(Vector3 point) => position + point;
        public Vector3 InverseTransformPoint(Vector3 point) => point - position;
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// These are plain local x and y, unlike Unity, where anchoredPosition is measured from the
        /// anchors' reference point.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude > 1E-05f ? this * (1f / magnitude) : new Vector2(0, 0);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public override string ToString() => $"({x:F2}, {y:F2})";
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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);
        public const float Rad2Deg = (float)(180 / Math.PI);

        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Sin(float f) => (float)Math.Sin(f);

        /// <summary>Gradient noise: smooth, 0..1, the same value for the same point.</summary>
        public static float PerlinNoise(float x, float y)
        {
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            float dx = x - x0, dy = y - y0;
            float u = Fade(dx), v = Fade(dy);
            float bottom = Lerp(Dot(x0, y0, dx, dy), Dot(x0 + 1, y0, dx - 1, dy), u);
            float top = Lerp(Dot(x0, y0 + 1, dx, dy - 1), Dot(x0 + 1, y0 + 1, dx - 1, dy - 1), u);
            // Two unit gradients give at most sqrt(1/2) either way.
            return 0.5f + Lerp(bottom, top, v) * (float)Math.Sqrt(0.5);
        }

        private static float Fade(float t) => t * t * t * (t * (t * 6 - 15) + 10);
        private static float Lerp(float a, float b, float t) => a + (b - a) * t;

        // The dot product of the offset with the corner's unit gradient, its angle hashed from the corner.
        private static float Dot(int cornerX, int cornerY, float dx, float dy)
        {
            uint hash = (uint)(cornerX * 73856093) ^ (uint)(cornerY * 19349663);
            hash ^= hash >> 13;
            hash *= 0x5bd1e995;
            hash ^= hash >> 15;
            double angle = (hash & 0xFFFF) / 65536.0 * 2 * Math.PI;
            return (float)(Math.Cos(angle) * dx + Math.Sin(angle) * dy);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>An int from min up to max, max excluded.</summary>
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
        /// <summary>
        /// max is never returned here, unlike Unity's float Range, which includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (max - min) * (float)random.NextDouble();
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        Mouse0,
        Mouse1
    }

    public static class Input
    {
        internal static readonly HashSet<int> buttonsDown = new HashSet<int>();

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);
        public static bool GetKeyDown(KeyCode key) => GetMouseButtonDown(key - KeyCode.Mouse0);
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    /// <summary>An orthographic camera of size 5 over a 1920x1080 screen.</summary>
    public class Camera : Behaviour
    {
        private const float screenWidth = 1920, screenHeight = 1080, orthographicSize = 5;

        /// <summary>
        /// This takes the first enabled camera on an active object and never checks the MainCamera
        /// tag that Unity requires.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);

        /// <summary>The world point under a screen point; z is the camera's plus the point's.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            float unitsPerPixel = 2 * orthographicSize / screenHeight;
            Vector3 center = transform.position;
            return new Vector3(center.x + (point.x - screenWidth / 2) * unitsPerPixel,
                center.y + (point.y - screenHeight / 2) * unitsPerPixel, center.z + point.z);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class Resources
    {
        /// <summary>
        /// The file under the Resources folder beside the build whose path without its extension is
        /// path, as a T named after the file; null where there is none.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string name = Path.GetFileName(path);
            if (name.Length == 0 || !Directory.Exists(folder)) return null;
            bool found = Directory.GetFiles(folder).Any(f => Path.GetFileNameWithoutExtension(f) == name);
            // The object carries only the name and the file is never read, unlike Unity, which
            // loads the asset's contents.
            return found ? new T { name = name } : null;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Plays nothing aloud: it keeps the clip that it was told to play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until the next Play, unlike Unity, where it turns false once a
        /// non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = clip != null;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }
}
