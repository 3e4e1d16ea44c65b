// Stand-in for the Unity engine: time, input, camera, rendering and audio state, animation, settings and scenes.
// Nothing is drawn or heard; the state is kept so the scripts and the host can read it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Game time of one frame before scaling.</summary>
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static float time => (float)Engine.time;
    }

    public enum KeyCode { R = 114 }

    public static class Input
    {
        internal static bool buttonHeld, buttonPressed;
        internal static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && buttonPressed;
        public static bool GetMouseButton(int button) => button == 0 && buttonHeld;
        public static bool GetKeyDown(KeyCode key) => keysPressed.Contains(key);
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    /// <summary>An orthographic camera looking down the z axis.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => Object.FindObjectOfType<Camera>();
        public float aspect => (float)Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                               c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }
    }

    public class Texture2D : Object { }

    public class Sprite : Object
    {
        public Bounds bounds;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Material material = new Material();

        internal override Component Copy()
        {
            var copy = (SpriteRenderer)base.Copy();
            copy.material = new Material { color = material.color };
            return copy;
        }
    }

    public class MeshRenderer : Renderer { }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static Texture2D texture { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => Cursor.texture = texture;
    }

    /// <summary>No renderer: draws nothing.</summary>
    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>
    /// Bool parameters. The host may give a bool a clip of events: while the bool is true the clip
    /// runs, looping, and at each event's time the named method is sent to the object's scripts.
    /// </summary>
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, (float time, string method)[]> clips = new Dictionary<string, (float, string)[]>();
        Dictionary<string, float> clipTime = new Dictionary<string, float>();

        public bool GetBool(string name) => bools.GetValueOrDefault(name);

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            if (!value)
                clipTime[name] = 0;
        }

        public void AddClip(string boolName, params (float time, string method)[] events) => clips[boolName] = events;

        internal void Advance(float dt)
        {
            foreach (var (name, events) in clips.ToList())
            {
                if (!GetBool(name))
                    continue;
                float from = clipTime.GetValueOrDefault(name), to = from + dt, length = events.Max(e => e.time);
                clipTime[name] = to >= length ? 0 : to;
                foreach (var e in events.Where(e => e.time > from && e.time <= to))
                    Engine.Send(gameObject, e.method);
            }
        }

        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.bools = new Dictionary<string, bool>(bools);
            copy.clipTime = new Dictionary<string, float>();
            return copy;
        }
    }

    /// <summary>Floats kept in a small file, so a setting survives a restart.</summary>
    public static class PlayerPrefs
    {
        public static string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "plushies", "prefs.txt");

        static Dictionary<string, float> Load() => File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => float.Parse(p[1], CultureInfo.InvariantCulture))
            : new Dictionary<string, float>();

        public static float GetFloat(string key) => Load().GetValueOrDefault(key);

        public static void SetFloat(string key, float value)
        {
            Dictionary<string, float> prefs = Load();
            prefs[key] = value;
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)));
            File.WriteAllLines(path, prefs.Select(p => p.Key + "\t" + p.Value.ToString(CultureInfo.InvariantCulture)));
        }
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>Build index of the current scene: the order in which the host added the scenes.</summary>
        public static int loadedLevel => Engine.scenes.FindIndex(s => s.name == Engine.sceneName);

        public static void LoadLevel(int index) => Engine.pendingScene = Engine.scenes[index].name;

        public static void Quit() => quitting?.Invoke();
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is loaded at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
