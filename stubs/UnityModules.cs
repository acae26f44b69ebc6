// Stand-in for Unity's engine services: time, input, screen, camera, renderers and text, sprites
// and textures (blank placeholders), audio (prints "[sound] clip"), PlayerPrefs (a file the host
// names), Application (OpenURL prints "[url] ..."), Debug ("[log] ..."), GUI labels, the Android
// Java bridge and Social. Nothing is drawn or heard; what a device would show is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public enum KeyCode { Escape }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public enum TextAnchor { UpperLeft }

    public enum TextureFormat { RGB24 }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Input
    {
        private static bool _down;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button)
        {
            // True for the left button from Press until Release, while Unity's GetMouseButtonDown
            // is true only in the frame the button went down.
            return button == 0 && _down;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            // Always false here, while Unity reports a key pressed in that frame.
            return false;
        }

        internal static void Press(Vector2 point)
        {
            mousePosition = point;
            _down = true;
        }

        internal static void Release()
        {
            _down = false;
        }
    }

    /// <summary>
    /// Orthographic only.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;

        public static Camera main
        {
            // Returns the first Camera of any kind, while Unity's Camera.main is the first enabled
            // camera tagged MainCamera.
            get { return Object.FindObjectOfType<Camera>(); }
        }

        private Vector2 HalfSize
        {
            get { return new Vector2(orthographicSize * Screen.width / Screen.height, orthographicSize); }
        }

        public Vector3 ViewportToWorldPoint(Vector3 point)
        {
            // The camera's rotation is ignored and point.z is simply added to its z, while Unity
            // places the point along the rotated camera's view.
            Vector3 center = transform.position;
            return new Vector3(center.x + (point.x * 2f - 1f) * HalfSize.x, center.y + (point.y * 2f - 1f) * HalfSize.y, center.z + point.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            return ViewportToWorldPoint(new Vector3(point.x / Screen.width, point.y / Screen.height, point.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 center = transform.position;
            return new Vector3(((point.x - center.x) / HalfSize.x + 1f) / 2f * Screen.width,
                ((point.y - center.y) / HalfSize.y + 1f) / 2f * Screen.height, point.z - center.z);
        }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// A blank placeholder of the given size in world units.
        /// </summary>
        public Sprite(string name, float width, float height)
        {
            this.name = name;
            size = new Vector2(width, height);
        }

        public Vector2 size { get; }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
        }

        /// <summary>
        /// There is no frame to read: the texture stays blank.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }
    }

    public class Renderer : Behaviour
    {
        public virtual Bounds bounds
        {
            // Zero size at the object's position, while a Unity renderer's bounds span what it
            // draws.
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector2 size = sprite == null ? Vector2.zero : sprite.size;
                // Centred on the transform with rotation ignored, while Unity's bounds follow the
                // sprite's pivot and enclose the rotated sprite.
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y)));
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;

        public void Play()
        {
            PlayOneShot(clip);
        }

        /// <summary>
        /// Nothing is heard, so there is nothing to stop.
        /// </summary>
        public void Stop()
        {
        }

        public void PlayOneShot(AudioClip sound)
        {
            if (!mute)
            {
                Console.WriteLine("[sound] " + sound.name);
            }
        }
    }

    /// <summary>
    /// Kept in memory and written to the host's file on Save.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> Values = new Dictionary<string, string>();
        private static string _path;

        public static void Open(string path)
        {
            _path = path;
            Values.Clear();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] parts = line.Split('=', 2);
                    Values[parts[0]] = parts[1];
                }
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return HasKey(key) ? int.Parse(Values[key], CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return HasKey(key) ? float.Parse(Values[key], CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static void Save()
        {
            if (_path != null)
            {
                File.WriteAllLines(_path, Values.Select(pair => pair.Key + "=" + pair.Value));
            }
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }

        public static RuntimePlatform platform
        {
            // Always Android, whatever runs it, while Unity reports the real platform.
            get { return RuntimePlatform.Android; }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[url] " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("[log] " + message);
        }

        public static void LogWarning(object message)
        {
            // Printed exactly like Log, with nothing marking it as a warning as Unity's console
            // does.
            Log(message);
        }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>
        /// The labels of the last frame's OnGUI.
        /// </summary>
        public static readonly List<string> Labels = new List<string>();

        public static void Label(Rect position, string text, GUIStyle style)
        {
            // Position and style are ignored and only the text is kept, where Unity would draw the
            // label.
            Labels.Add(text);
        }
    }

    /// <summary>
    /// There is no Java runtime here: classes are only named, fields read as their default.
    /// </summary>
    public class AndroidJavaObject
    {
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return default(T);
        }
    }

    public static class Social
    {
        private class LocalPlatform : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser { get { return this; } }
            public bool authenticated { get { return false; } }

            public void Authenticate(Action<bool> callback)
            {
                callback(false);
            }

            public void ReportScore(long score, string board, Action<bool> callback)
            {
                callback(false);
            }

            public void ShowLeaderboardUI()
            {
            }
        }

        /// <summary>
        /// Until a service activates itself, a local platform that signs nobody in.
        /// </summary>
        public static ISocialPlatform Active { get; set; } = new LocalPlatform();

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }
}
