// Stand-in for the rest of the Unity engine API the scripts use (UnityEngine): values, time, input,
// screen, saved prefs, resources, sound, particles, screenshots and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
        /// <summary>Rotation by z degrees about Z, then x about X, then y about Y, as Unity composes them.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);
        }
        static Quaternion Axis(float degrees, float ax, float ay, float az)
        {
            double h = degrees * Math.PI / 360;
            float s = (float)Math.Sin(h);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(h));
        }
        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Time
    {
        public static float unscaledDeltaTime;
    }

    public enum KeyCode { None, G, H }

    /// <summary>The host presses buttons and keys through Engine.Mouse and Engine.Key.</summary>
    public static class Input
    {
        internal static bool[] held = new bool[3], down = new bool[3];
        internal static KeyCode key;
        public static Vector3 mousePosition;
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetKeyDown(KeyCode k) { return k != KeyCode.None && k == key; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280 in this stub and assignable, unlike Unity, where width and height
        /// report the current screen or window size in pixels.
        /// </summary>
        public static int width = 720, height = 1280;
    }

    public static class Application
    {
        public static string productName = "Balls";
    }

    /// <summary>Values last from run to run in file, in the working directory; a null file keeps them in memory.</summary>
    public static class PlayerPrefs
    {
        public static string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values()
        {
            if (values == null)
            {
                values = new Dictionary<string, int>();
                if (file != null && File.Exists(file))
                    foreach (string line in File.ReadAllLines(file))
                    {
                        int eq = line.LastIndexOf('=');
                        if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
                    }
            }
            return values;
        }
        internal static void Clear() { values = new Dictionary<string, int>(); }
        public static void DeleteAll()
        {
            Clear();
            if (file != null) File.Delete(file);
        }
        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return Values().TryGetValue(key, out v) ? v : defaultValue;
        }
        /// <summary>
        /// Rewrites the whole file on every SetInt, unlike Unity, which keeps changes in memory
        /// until PlayerPrefs.Save or quitting; only int values exist in this stub.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            if (file != null) File.WriteAllLines(file, values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Rect textureRect;
        public Texture2D texture;
    }

    public class Font : Object { }

    public class AudioClip : Object { }

    public static class Resources
    {
        /// <summary>The folder that holds Resources/; the working directory unless the host sets it.</summary>
        public static string root = Environment.CurrentDirectory;

        /// <summary>A Sprite for each PNG directly in Resources/path, sized from the PNG header.</summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(root, "Resources", path);
            // Only Sprite requests load anything in this stub, one per PNG, with no pixels read;
            // Unity's LoadAll returns assets of whatever type is asked for.
            if (systemTypeInstance != typeof(Sprite) || !Directory.Exists(dir)) return new Object[0];
            List<Object> found = new List<Object>();
            foreach (string png in Directory.GetFiles(dir, "*.png").OrderBy(f => f, StringComparer.Ordinal))
            {
                byte[] head = new byte[24];
                using (FileStream fs = File.OpenRead(png)) fs.ReadExactly(head, 0, 24);
                int w = (head[16] << 24) | (head[17] << 16) | (head[18] << 8) | head[19];
                int h = (head[20] << 24) | (head[21] << 16) | (head[22] << 8) | head[23];
                found.Add(new Sprite { name = Path.GetFileNameWithoutExtension(png), texture = new Texture2D(w, h), textureRect = new Rect(0, 0, w, h) });
            }
            return found.ToArray();
        }
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// Only logs the clip's name in this stub; Unity plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { Debug.Log("sound: " + clip.name); }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Only logs the object's name; Unity starts emitting particles.
        /// </summary>
        public void Play() { Debug.Log("effect: " + name); }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
    }

    public static class Random
    {
        internal static System.Random rng = new System.Random();
        /// <summary>An int from min up to but not including max; min when max is not above it.</summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
    }

    public static class ScreenCapture
    {
        /// <summary>Writes a blank (black) PNG of the screen's size times superSize.</summary>
        public static void CaptureScreenshot(string filename, int superSize = 1)
        {
            int w = Screen.width * superSize, h = Screen.height * superSize;
            using (FileStream fs = File.Create(filename))
            {
                fs.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
                Chunk(fs, "IHDR", BigEndian(w).Concat(BigEndian(h)).Concat(new byte[] { 1, 0, 0, 0, 0 }).ToArray());
                MemoryStream data = new MemoryStream();
                using (ZLibStream z = new ZLibStream(data, CompressionLevel.Optimal, true))
                {
                    byte[] row = new byte[1 + (w + 7) / 8];
                    for (int y = 0; y < h; y++) z.Write(row);
                }
                Chunk(fs, "IDAT", data.ToArray());
                Chunk(fs, "IEND", new byte[0]);
            }
            Debug.Log("screenshot: " + filename + " " + w + "x" + h);
        }
        static byte[] BigEndian(int v) { return new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            s.Write(BigEndian(data.Length));
            s.Write(body);
            s.Write(BigEndian((int)~crc));
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        /// <summary>
        /// The text is dropped in this stub, unlike Unity, which keeps it in the attribute's
        /// tooltip field.
        /// </summary>
        public TooltipAttribute(string tooltip) { }
    }
}

namespace UnityEngine.iOS
{
    /// <summary>Only here so that the scripts' using directive finds the namespace.</summary>
    internal class Namespace { }
}
