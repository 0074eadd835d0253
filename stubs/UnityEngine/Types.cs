// Stand-in for the Unity engine, not Unity: maths, time, input, camera, colliders, sprites, audio,
// preferences and web requests, only as far as the game's scripts call them. Audio and Debug.Log
// print what would sound or be logged.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            Vector2 toTarget = target - current;
            float distance = toTarget.magnitude;
            return distance <= maxDistanceDelta ? target : current + toTarget * (maxDistanceDelta / distance);
        }

        public override string ToString() { return string.Format("({0:F2}, {1:F2})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public override string ToString() { return ((Vector2)this).ToString(); }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public override string ToString() { return string.Format("RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a); }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        public static float value { get { return (float)random.NextDouble(); } }
        /// <summary>
        /// Max is almost never returned, while Unity's float Range includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + value * (max - min); }
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
    }

    public static class Input
    {
        /// <summary>Screen units: the view is 16 x 9 with (0, 0) at its bottom-left corner.</summary>
        public static Vector3 mousePosition;
        /// <summary>Set by the host while the mouse button is held.</summary>
        public static bool mouseHeld;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is a fixed 16 by 9, while Unity reports the window size in pixels.
        /// </summary>
        public static int width { get { return 16; } }
        public static int height { get { return 9; } }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();
        /// <summary>
        /// This is a fixed shift by half the screen that ignores any camera position or zoom,
        /// unlike Unity's camera projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return new Vector3(position.x - 8, position.y - 4.5f, position.z); }
    }

    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, OSXPlayer }

    public static class Application
    {
        /// <summary>
        /// The platform is always LinuxPlayer here, while Unity reports the platform actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public abstract class Collider2D : Behaviour
    {
        internal abstract float Area { get; }
        /// <summary>Distance from a world point to this shape, 0 inside it.</summary>
        internal abstract float Gap(Vector2 point);

        /// <summary>
        /// Shapes use only the transform position, so scale, rotation and collider offset, which
        /// Unity applies, are ignored, and a circle's radius does not grow with its scale.
        /// </summary>
        internal bool Overlaps(Collider2D other)
        {
            if (other is CircleCollider2D circle) return Gap(circle.transform.position) < circle.radius;
            if (this is CircleCollider2D) return other.Overlaps(this);
            BoxCollider2D a = (BoxCollider2D)this, b = (BoxCollider2D)other;
            Vector2 d = a.transform.position - b.transform.position;
            return Math.Abs(d.x) < (a.size.x + b.size.x) / 2 && Math.Abs(d.y) < (a.size.y + b.size.y) / 2;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Area { get { return (float)Math.PI * radius * radius; } }
        internal override float Gap(Vector2 point) { return Math.Max(Vector2.Distance(point, transform.position) - radius, 0); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override float Area { get { return size.x * size.y; } }

        internal override float Gap(Vector2 point)
        {
            Vector2 d = point - (Vector2)transform.position;
            return new Vector2(Math.Max(Math.Abs(d.x) - size.x / 2, 0), Math.Max(Math.Abs(d.y) - size.y / 2, 0)).magnitude;
        }
    }

    /// <summary>A blank placeholder for the game's art.</summary>
    public class Sprite : Object { }

    /// <summary>A blank placeholder for the game's sounds.</summary>
    public class AudioClip : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        private float currentVolume = 1;

        public float volume
        {
            get { return currentVolume; }
            set
            {
                if (value != currentVolume) Console.WriteLine("[sound] " + clip?.name + " volume " + value.ToString("F2"));
                currentVolume = value;
            }
        }

        public void Play() { Console.WriteLine("[sound] playing " + clip?.name + (loop ? " in a loop" : "") + " at volume " + volume.ToString("F2")); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("[sound] " + clip.name + " at " + position); }
    }

    /// <summary>Saved preferences, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) ? (int)v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) ? (float)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) ? (string)v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    /// <summary>
    /// A web request over HttpClient, which follows the http_proxy setting. It completes before the
    /// constructor returns, so a coroutine that yields it goes on in the next frame.
    /// </summary>
    public class WWW
    {
        public string text { get; private set; } = "";
        public string error { get; private set; }

        public WWW(string url, WWWForm form = null)
        {
            try
            {
                using HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
                HttpResponseMessage response = form == null ? client.GetAsync(url).Result : client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
                response.EnsureSuccessStatusCode();
                text = response.Content.ReadAsStringAsync().Result;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }
}
