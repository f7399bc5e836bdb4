// A stand-in for the Unity engine, not Unity: only what the game calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2();
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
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

        public static Vector3 zero => new Vector3();
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }

    public static class Time
    {
        internal static double now;
        public static float realtimeSinceStartup => (float)now;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // WorldToScreenPoint is a plain fixed mapping: 100 pixels a unit, the world's origin at the middle of a 960x540 screen.
    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();
        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(480f + 100f * p.x, 270f + 100f * p.y, p.z);
    }

    // No animations are played: a trigger stays set, as GetBool tells.
    public class Animator : Behaviour
    {
        HashSet<string> set = new HashSet<string>();
        public void SetTrigger(string name) => set.Add(name);
        public bool GetBool(string name) => set.Contains(name);
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    // No sound device: Play only marks the clip as playing, at its volume.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Application
    {
        static string path = Path.Combine(Path.GetTempPath(), "DungeonGame");

        // A folder outside the project; settable, so that tests write elsewhere.
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(path).FullName;
            set => path = value;
        }

        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() => GameObject.all.SelectMany(g => g.GetComponents<T>()).ToArray();

        // The game's art is missing here: every asset loads as a blank placeholder named by its path.
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Public properties are written too, unlike Unity's JsonUtility, which writes only
        /// serializable fields.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true });
    }

    public enum TextAnchor { UpperCenter, MiddleLeft }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public TextAnchor alignment;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        // As in Unity, the objects of the scene before end; the scenes themselves are not written here.
        public static void LoadScene(string sceneName)
        {
            GameObject.all.Clear();
            active = new Scene { name = sceneName };
        }
    }
}
