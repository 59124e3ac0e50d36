// Stand-in for the Unity engine's value types and static services (Vector3, Quaternion, Color,
// Rect, Bounds, Screen, Time, Random, Debug, Input, PlayerPrefs, Application). The host plays a
// 720 x 1280 Android phone at 60 frames a second.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y)
        {
            this.x = x;
            this.y = y;
            z = 0.0f;
        }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1.0f;
        }
    }

    public struct Rect
    {
        public float width;
        public float height;
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public enum TextAnchor
    {
        LowerCenter,
        MiddleCenter,
    }

    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer,
        WP8Player,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public enum KeyCode
    {
        Escape,
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector3 position;
    }

    public struct RaycastHit
    {
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720, with the height at 1280 and the dpi at 320 below, unlike Unity, which
        /// reports the actual screen.
        /// </summary>
        public static int width
        {
            get { return 720; }
        }

        public static int height
        {
            get { return 1280; }
        }

        public static float dpi
        {
            get { return 320.0f; }
        }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1.0f;

        /// <summary>
        /// Frames are a fixed 1/60 s, scaled like the engine's.
        /// </summary>
        public static float deltaTime
        {
            get { return timeScale / 60.0f; }
        }
    }

    public static class Random
    {
        private static System.Random m_random = new System.Random();

        public static void InitState(int seed)
        {
            m_random = new System.Random(seed);
        }

        /// <summary>
        /// The upper bound is left out.
        /// </summary>
        public static int Range(int min, int max)
        {
            return m_random.Next(min, max);
        }

        /// <summary>
        /// Gives a value from min up to, but never reaching, max, since NextDouble stays below 1;
        /// Unity's float overload can also return max itself.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (float)m_random.NextDouble() * (max - min);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }

    /// <summary>
    /// The host presses for one frame and releases after it.
    /// </summary>
    public static class Input
    {
        private static readonly Touch[] m_touches = new Touch[0];
        private static readonly HashSet<KeyCode> m_keys = new HashSet<KeyCode>();
        private static bool m_isMouseDown;

        /// <summary>
        /// Always zero, as the touch array is empty, so GetTouch throws for any index; Unity
        /// reports the fingers on the screen.
        /// </summary>
        public static int touchCount
        {
            get { return m_touches.Length; }
        }

        public static Vector3 mousePosition { get; private set; }

        public static Touch GetTouch(int index)
        {
            return m_touches[index];
        }

        /// <summary>
        /// Stays true from Press until Release rather than only in the frame of the press, as in
        /// Unity, and only button 0 can be down.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return 0 == button && m_isMouseDown;
        }

        public static bool GetKey(KeyCode key)
        {
            return m_keys.Contains(key);
        }

        public static void Press(Vector3 position)
        {
            m_isMouseDown = true;
            mousePosition = position;
        }

        public static void Hold(KeyCode key)
        {
            m_keys.Add(key);
        }

        public static void Release()
        {
            m_isMouseDown = false;
            m_keys.Clear();
        }
    }

    /// <summary>
    /// Kept in PlayerPrefs.txt in the working folder, one key=value a line, so that values survive
    /// a restart of the program.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string m_kFile = "PlayerPrefs.txt";

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return read().TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> values = read();
            values[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in values)
            {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(m_kFile, lines);
        }

        public static bool HasKey(string key)
        {
            return read().ContainsKey(key);
        }

        public static void DeleteAll()
        {
            File.Delete(m_kFile);
        }

        private static Dictionary<string, int> read()
        {
            Dictionary<string, int> values = new Dictionary<string, int>();
            if (File.Exists(m_kFile))
            {
                foreach (string line in File.ReadAllLines(m_kFile))
                {
                    int split = line.IndexOf('=');
                    values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
                }
            }
            return values;
        }
    }

    public static class Application
    {
        /// <summary>
        /// The host stands in for an Android phone; a test may play another platform.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        /// <summary>
        /// Set by Quit: the host's loop ends.
        /// </summary>
        public static bool isQuitRequested { get; private set; }

        /// <summary>
        /// Only raises the flag, unlike Unity, where Quit ends the player.
        /// </summary>
        public static void Quit()
        {
            isQuitRequested = true;
        }

        internal static void Reset()
        {
            platform = RuntimePlatform.Android;
            isQuitRequested = false;
        }
    }
}
