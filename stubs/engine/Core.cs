// Stand-in for the game engine's services (UnityEngine): preferences, log, application, time, input,
// assets and the plain physics and rendering types.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    // kept in a file given by the text player (prefs=), written at every change
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        internal static void Open(string path)
        {
            file = path;
            values = path != null && File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                : new Dictionary<string, string>();
        }

        static void Set(string key, string value)
        {
            values[key] = value;
            Save();
        }

        static string Get(string key, char kind)
        {
            return values.TryGetValue(key, out string v) && v[0] == kind ? v.Substring(2) : null;
        }

        static void Save()
        {
            if (file != null)
            {
                File.WriteAllText(file, JsonSerializer.Serialize(values));
            }
        }

        public static void SetString(string key, string value) { Set(key, "s:" + value); }
        public static void SetInt(string key, int value) { Set(key, "i:" + value); }
        public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString(CultureInfo.InvariantCulture)); }
        public static string GetString(string key) { return Get(key, 's') ?? ""; }
        public static int GetInt(string key) { return int.Parse(Get(key, 'i') ?? "0"); }
        public static float GetFloat(string key) { return float.Parse(Get(key, 'f') ?? "0", CultureInfo.InvariantCulture); }
        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        /// <summary>
        /// Only the exception's type name and message are written here, whereas Unity's
        /// LogException also logs the stack trace.
        /// </summary>
        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        WebGLPlayer
    }

    public static class Application
    {
        public static string dataPath { get; internal set; }
        public static RuntimePlatform platform { get; internal set; }
        internal static bool quitting;

        /// <summary>
        /// OpenURL only prints the URL here, whereas Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        /// <summary>
        /// Quit only prints and sets quitting here, whereas in a Unity player it closes the
        /// application.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            quitting = true;
        }
    }

    public static class Time
    {
        static readonly Stopwatch clock = new Stopwatch();
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Reset()
        {
            clock.Restart();
            time = deltaTime = frameCount = 0;
        }

        internal static void Advance()
        {
            float now = (float)clock.Elapsed.TotalSeconds;
            deltaTime = now - time;
            time = now;
            frameCount++;
        }
    }

    public enum KeyCode
    {
        UpArrow,
        DownArrow
    }

    // keys are held by the text player's key command
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public static class Resources
    {
        // DATA/Resources/path.wav or .mp3
        public static T Load<T>(string path) where T : Object
        {
            foreach (string ext in new[] { ".wav", ".mp3" })
            {
                string file = Path.Combine(Application.dataPath, "Resources") + "/" + path + ext;
                if (typeof(T) == typeof(AudioClip) && File.Exists(file))
                {
                    return AudioClip.Read(File.ReadAllBytes(file), Path.GetFileNameWithoutExtension(file)) as T;
                }
            }
            return null;
        }
    }

    public class AsyncOperation
    {
        internal Func<bool> done;

        public bool isDone
        {
            get { return done(); }
        }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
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

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public Vector3 normalized
        {
            get { float m = magnitude; return m > 0 ? this * (1 / m) : this; }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", x, y, z);
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return Math.Max(min, Math.Min(max, value));
        }
    }

    public static class Shader
    {
        internal static readonly List<string> names = new List<string>();

        public static int PropertyToID(string name)
        {
            if (!names.Contains(name))
            {
                names.Add(name);
            }
            return names.IndexOf(name);
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        public void SetFloat(int nameID, float value)
        {
            floats[nameID] = value;
        }

        public override string ToString()
        {
            List<string> shown = new List<string>();
            foreach (KeyValuePair<int, float> p in floats)
            {
                shown.Add(Shader.names[p.Key] + "=" + p.Value.ToString("0.####", CultureInfo.InvariantCulture));
            }
            return "Material(" + string.Join(", ", shown) + ")";
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class MeshFilter : Component
    {
    }

    public enum ForceMode
    {
        Acceleration
    }

    public class Rigidbody : Component
    {
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7;

        /// <summary>
        /// The mode is ignored here, and the torque is added to angularVelocity at once in world
        /// axes. Unity applies a relative torque in the body's local axes during the physics step.
        /// </summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity = angularVelocity + torque * Time.deltaTime;
            if (angularVelocity.magnitude > maxAngularVelocity)
            {
                angularVelocity = angularVelocity.normalized * maxAngularVelocity;
            }
        }
    }
}
