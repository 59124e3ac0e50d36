// Stand-in for the Unity engine's built-in components and assets (sprites, camera, animator,
// audio, 2D physics) and for Resources. Nothing is drawn, played or simulated: each keeps the
// state that the game's scripts set and read.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; private set; }
        public int height { get; private set; }
    }

    public class Sprite : Object
    {
        public Sprite(Texture2D texture)
        {
            this.texture = texture;
            textureRect = new Rect { width = texture.width, height = texture.height };
        }

        public Texture2D texture { get; private set; }
        public Rect textureRect { get; private set; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1.0f, 1.0f, 1.0f);
    }

    public static class Resources
    {
        /// <summary>
        /// Reads Resources/PATH.png in the program's folder, taking its size from the PNG header;
        /// null where no such file is.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (typeof(T) != typeof(Sprite) || !File.Exists(file))
            {
                return null;
            }
            byte[] header = new byte[24];
            using (FileStream stream = File.OpenRead(file))
            {
                stream.ReadExactly(header, 0, header.Length);
            }
            Sprite sprite = new Sprite(new Texture2D(bigEndian(header, 16), bigEndian(header, 20)));
            sprite.name = Path.GetFileName(path);
            return sprite as T;
        }

        private static int bigEndian(byte[] bytes, int offset)
        {
            return (bytes[offset] << 24) | (bytes[offset + 1] << 16) | (bytes[offset + 2] << 8) | bytes[offset + 3];
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60.0f;
        public float nearClipPlane = 0.3f;

        /// <summary>
        /// The camera on the active object tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if ("MainCamera" == camera.gameObject.tag)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// A perspective camera looking along +z: screen x and y map to the view's width and
        /// height at the distance z in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float halfHeight = screen.z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            float halfWidth = halfHeight * Screen.width / Screen.height;
            Vector3 eye = transform.position;
            return new Vector3(
                eye.x + (screen.x / Screen.width * 2.0f - 1.0f) * halfWidth,
                eye.y + (screen.y / Screen.height * 2.0f - 1.0f) * halfHeight,
                eye.z + screen.z);
        }
    }

    /// <summary>
    /// Plays named clips. The host gives each clip a length and its events; once the playing clip
    /// passes an event's time, its method is sent to the object's scripts.
    /// </summary>
    public class Animator : Behaviour
    {
        private class Clip
        {
            public float Length;
            public (float time, string method)[] Events;
        }

        private Dictionary<string, Clip> m_clips = new Dictionary<string, Clip>();
        private float m_time;

        public string playingClip { get; private set; }

        public bool isClipEnded
        {
            get { return null != playingClip && m_clips.TryGetValue(playingClip, out Clip clip) && clip.Length <= m_time; }
        }

        public void AddClip(string name, float length, params (float time, string method)[] events)
        {
            m_clips[name] = new Clip { Length = length, Events = events };
        }

        public void Play(string clip)
        {
            playingClip = clip;
            m_time = 0.0f;
        }

        internal void Advance(float deltaTime)
        {
            if (null == playingClip || !m_clips.TryGetValue(playingClip, out Clip clip))
            {
                return;
            }
            string playing = playingClip;
            float before = m_time;
            m_time += deltaTime;
            foreach ((float time, string method) in clip.Events)
            {
                if (before < time && time <= m_time && playing == playingClip)
                {
                    Engine.SendMessage(gameObject, method);
                }
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1.0f;
    }

    public class Rigidbody2D : Component
    {
        public Vector3 velocity;
    }

    public class Collider2D : Behaviour
    {
        /// <summary>
        /// The box's size around the object's position, in world units.
        /// </summary>
        public Vector3 size = new Vector3(1.0f, 1.0f);

        public bool OverlapPoint(Vector3 point)
        {
            Vector3 center = transform.position;
            return Math.Abs(point.x - center.x) <= size.x / 2 && Math.Abs(point.y - center.y) <= size.y / 2;
        }
    }
}
