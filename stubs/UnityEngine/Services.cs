// Engine stand-in: Input, PlayerPrefs, Social and the Android bridge, as on a device with nothing installed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>
    /// Input.GetKeyUp reports the same set as GetKeyDown here, so a simulated key reads as both
    /// down and up during its one frame. In Unity, GetKeyUp is true only in the frame the key is
    /// released.
    /// </summary>
    public enum KeyCode
    {
        Escape = 27,
        M = 109
    }

    // The host's input applies to the next frame and is cleared after it.
    public static class Input
    {
        static readonly HashSet<object> s_now = new HashSet<object>(), s_next = new HashSet<object>();
        static Vector3 s_nextPosition;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode key) => s_now.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_now.Contains(key);
        public static bool GetMouseButtonDown(int button) => s_now.Contains((button, true));
        public static bool GetMouseButtonUp(int button) => s_now.Contains((button, false));
        public static void SimulateKey(KeyCode key) => s_next.Add(key);

        public static void SimulateMouse(int button, bool down, Vector3 position)
        {
            s_next.Add((button, down));
            s_nextPosition = position;
        }

        internal static void BeginFrame()
        {
            s_now.UnionWith(s_next);
            s_next.Clear();
            mousePosition = s_nextPosition;
        }

        internal static void EndFrame() => s_now.Clear();

        internal static void Reset()
        {
            s_now.Clear();
            s_next.Clear();
            mousePosition = s_nextPosition = Vector3.zero;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => s_values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => s_values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => s_values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => s_values[key] = value;
        public static void SetFloat(string key, float value) => s_values[key] = value;
        public static void SetString(string key, string value) => s_values[key] = value ?? "";
        public static bool HasKey(string key) => s_values.ContainsKey(key);
        public static void DeleteAll() => s_values.Clear();

        // Host: the keys become the file's, one a line: `int Key=5`, `float Key=1.5`, `string Key=text`.
        public static void Load(string path)
        {
            s_values.Clear();
            foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
            {
                int space = line.IndexOf(' '), eq = space < 0 ? -1 : line.IndexOf('=', space);
                string type = eq < 0 ? "" : line.Substring(0, space), key = eq < 0 ? "" : line.Substring(space + 1, eq - space - 1);
                object value = type == "int" ? int.Parse(line.Substring(eq + 1), CultureInfo.InvariantCulture)
                    : type == "float" ? float.Parse(line.Substring(eq + 1), CultureInfo.InvariantCulture)
                    : type == "string" ? line.Substring(eq + 1) : null;
                if (value != null)
                {
                    s_values[key] = value;
                }
            }
        }

        public static void Save(string path) => File.WriteAllLines(path, s_values.OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv =>
            (kv.Value is int ? "int " : kv.Value is float ? "float " : "string ") + kv.Key + "=" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
    }

    public static class Social
    {
        public static ISocialPlatform Active { get; } = new NoPlatform();

        sealed class NoPlatform : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser => this;
            public bool authenticated => false;
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        public void Dispose()
        {
        }

        /// <summary>
        /// Nothing reaches Java here. Each call gives default(T), or a new empty AndroidJavaObject
        /// when T is AndroidJavaObject. In Unity, these calls go into the Java object on Android.
        /// </summary>
        public T Call<T>(string methodName, params object[] args) => Answer<T>();
        public T Get<T>(string fieldName) => Answer<T>();
        public T GetStatic<T>(string fieldName) => Answer<T>();

        static T Answer<T>() => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>
        /// The class name is ignored here, while Unity looks up the named Java class.
        /// </summary>
        public AndroidJavaClass(string className)
        {
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }
}
