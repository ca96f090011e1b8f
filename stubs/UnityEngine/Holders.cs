// Plain stand-in for the engine's services and plain component holders: time, input, screen,
// application, player prefs, logging, camera, assets, renderers, particles, rigidbodies, colliders,
// audio. They hold what the scripts set; nothing is drawn, played or simulated.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode { Escape }
    public enum RuntimePlatform { IPhonePlayer, Android }
    public enum CollisionDetectionMode { Discrete, Continuous }
    public enum RigidbodyInterpolation { None, Interpolate }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 1/60 s here (about 0.0167), while Unity reports the measured
        /// time of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) => Engine.KeyUp(key);
        public static bool GetMouseButton(int button) => button == 0 && Engine.fingerDown;
        public static Vector3 mousePosition => Engine.fingerPosition;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1080 by 1920, so Camera.aspect is always 0.5625, while Unity
        /// reports the real window or display size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class QualitySettings { public static int vSyncCount; }
    public static class RenderSettings { public static Color fogColor; }

    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "beach-game");

        /// <summary>Made on demand.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set => dataPath = value;
        }
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static int targetFrameRate;
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        public static void Quit() { Debug.Log("Application.Quit"); Engine.quit = true; }
    }

    /// <summary>Kept in a file in persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        static Dictionary<string, int> Values()
        {
            if (loadedFrom != FilePath)
            {
                loadedFrom = FilePath;
                values.Clear();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int eq = line.LastIndexOf('=');
                        if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
                    }
            }
            return values;
        }

        public static bool HasKey(string key) => Values().ContainsKey(key);
        public static int GetInt(string key) => Values().TryGetValue(key, out int v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            if (Values().TryGetValue(key, out int old) && old == value) return;
            values[key] = value;
            var lines = new List<string>();
            foreach (var kv in values) lines.Add(kv.Key + "=" + kv.Value);
            // Each changed value rewrites the whole file at once, while Unity keeps changes in
            // memory until PlayerPrefs.Save or a normal quit writes them.
            File.WriteAllLines(FilePath, lines);
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.MainCamera();
        public float aspect => Screen.width / (float)Screen.height;
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Canvas : Behaviour { public RenderMode renderMode; }

    public class Texture : Object { }
    public class Sprite : Object { }
    public class Mesh : Object { }
    public class AudioClip : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Color color = Color.white;
        public void SetTexture(string name, Texture value) => textures[name] = value;
    }

    public class MeshFilter : Component { public Mesh mesh; }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { public bool emitting = true; }

    public class ParticleSystem : Component
    {
        MinMaxGradient color;
        public void Play() { }
        public MainModule main => new MainModule(this);

        /// <summary>A view whose writes go through to its system.</summary>
        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public MinMaxGradient startColor { get => system.color; set => system.color = value; }
        }

        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1, drag, angularDrag;
        public bool useGravity = true;
        public RigidbodyInterpolation interpolation;
        public CollisionDetectionMode collisionDetectionMode;

        /// <summary>Adds a velocity away from the point, falling off to zero at the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 d = transform.position - explosionPosition;
            float dist = d.magnitude;
            if (dist >= explosionRadius) return;
            // The change here ignores mass: a force of 10 at half the radius adds 10 * (1 - 0.5) =
            // 5 to the velocity for any mass, while Unity's default force mode divides the push by
            // mass.
            velocity += Vector3.Normalize(d) * (explosionForce * (1 - dist / explosionRadius));
        }
    }

    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { }

    public static class Physics
    {
        /// <summary>Colliders of active objects whose position lies within the radius.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
            => Engine.Colliders().FindAll(c => Vector3.Distance(c.transform.position, position) <= radius).ToArray();
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
