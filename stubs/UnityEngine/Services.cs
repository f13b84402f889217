// Part of the stand-in for the Unity engine (no renderer, no audio output; what is drawn or asked is recorded):
// saved settings, resource files, screen, platform and debug output.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>Typed key/value settings kept in a text file: one key a line, "type TAB key TAB value", escaped.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, object> keys;

        static string FilePath => file ??= Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") is { Length: > 0 } e
            ? e : Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.txt");

        static Dictionary<string, object> Keys { get { if (keys == null) Load(); return keys; } }

        /// <summary>Reads the given file now; later Saves write it.</summary>
        internal static void UseFile(string path) { file = path; Load(); }

        /// <summary>Empties the keys in memory; the file is untouched and not read again.</summary>
        internal static void Reset() => keys = new Dictionary<string, object>();

        static void Load()
        {
            keys = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            foreach (var line in File.ReadAllLines(FilePath))
            {
                var p = line.Split('\t');
                if (p.Length != 3) continue;
                string k = Unescape(p[1]), v = Unescape(p[2]);
                if (p[0] == "i" && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i)) keys[k] = i;
                else if (p[0] == "f" && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) keys[k] = f;
                else if (p[0] == "s") keys[k] = v;
            }
        }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var (k, v) in Keys)
                sb.Append(v switch { int => "i", float => "f", _ => "s" }).Append('\t').Append(Escape(k)).Append('\t')
                  .Append(Escape(Convert.ToString(v, CultureInfo.InvariantCulture))).Append('\n');
            var dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, sb.ToString());
        }

        // Backslash, control characters and lone surrogate halves become escapes, so any string fits on one line.
        static string Escape(string s)
        {
            var sb = new StringBuilder();
            foreach (char c in s)
                if (c == '\\') sb.Append("\\\\");
                else if (c < ' ' || char.IsSurrogate(c)) sb.Append("\\u").Append(((int)c).ToString("x4"));
                else sb.Append(c);
            return sb.ToString();
        }

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
                if (s[i] == '\\' && i + 5 < s.Length && s[i + 1] == 'u') { sb.Append((char)Convert.ToInt32(s.Substring(i + 2, 4), 16)); i += 5; }
                else if (s[i] == '\\' && i + 1 < s.Length) sb.Append(s[++i]);
                else sb.Append(s[i]);
            return sb.ToString();
        }

        static T Get<T>(string key, T def) => Keys.TryGetValue(key, out var v) && v is T t ? t : def;
        public static int GetInt(string key) => Get(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public static float GetFloat(string key) => Get(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
        public static string GetString(string key) => Get(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Keys[key] = value;
        public static void SetFloat(string key, float value) => Keys[key] = value;
        public static void SetString(string key, string value) => Keys[key] = value ?? "";
        public static bool HasKey(string key) => Keys.ContainsKey(key);
        public static void DeleteAll() => Keys.Clear();
    }

    /// <summary>Loads files from the Resources folder next to the program, by path without extension.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type type)
        {
            var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            var stem = Path.GetFileName(full);
            foreach (var f in Directory.GetFiles(dir).Where(f => string.Equals(Path.GetFileNameWithoutExtension(f), stem, StringComparison.OrdinalIgnoreCase)))
            {
                var ext = Path.GetExtension(f).ToLowerInvariant();
                Object a = null;
                if (ext == ".png" && Texture2D.FromPng(f, stem) is Texture2D tex)
                {
                    if (type.IsAssignableFrom(typeof(Texture2D))) a = tex;
                    else if (type == typeof(Sprite)) a = new Sprite(tex);
                    else if (type == typeof(GUISkin)) a = new GUISkin { button = { active = { background = tex } } };
                }
                else if (ext is ".wav" or ".mp3" or ".ogg" or ".aif" or ".aiff" && type.IsAssignableFrom(typeof(AudioClip)))
                    a = new AudioClip(ext == ".wav" ? AudioClip.WavLength(f) : 0f);
                if (a != null) { a.name = stem; return a; }
            }
            return null;
        }
    }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        /// <summary>
        /// A texture holds only a size, with no pixel data, unlike Unity's Texture2D.
        /// </summary>
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        // Size from the PNG header (IHDR); null when the file is not a PNG.
        internal static Texture2D FromPng(string file, string name)
        {
            var b = new byte[24];
            using (var s = File.OpenRead(file)) if (s.Read(b, 0, 24) < 24) return null;
            if (b[1] != 'P' || b[2] != 'N' || b[3] != 'G' || Encoding.ASCII.GetString(b, 12, 4) != "IHDR") return null;
            return new Texture2D(BinaryPrimitives.ReadInt32BigEndian(b.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(b.AsSpan(20))) { name = name };
        }
    }

    /// <summary>A whole texture at 100 pixels a unit, pivot in the middle.</summary>
    public class Sprite : Object
    {
        public Texture2D texture { get; }
        internal Sprite(Texture2D texture) { this.texture = texture; }
        public Rect rect => new Rect(0, 0, texture.width, texture.height);
        public Rect textureRect => rect;
        public Bounds bounds => new Bounds(new Vector3(0, 0, 0), new Vector3(texture.width / 100f, texture.height / 100f, 0));
    }

    public class AudioClip : Object
    {
        public float length { get; }
        internal AudioClip(float length) { this.length = length; }

        // Seconds of sound from the fmt and data chunks of a RIFF WAVE file; 0 when unreadable.
        internal static float WavLength(string file)
        {
            var b = File.ReadAllBytes(file);
            if (b.Length < 12 || Encoding.ASCII.GetString(b, 0, 4) != "RIFF" || Encoding.ASCII.GetString(b, 8, 4) != "WAVE") return 0;
            int channels = 0, rate = 0, bits = 0;
            for (int i = 12; i + 8 <= b.Length;)
            {
                var id = Encoding.ASCII.GetString(b, i, 4);
                int size = BinaryPrimitives.ReadInt32LittleEndian(b.AsSpan(i + 4));
                if (id == "fmt " && i + 24 <= b.Length)
                {
                    channels = BinaryPrimitives.ReadInt16LittleEndian(b.AsSpan(i + 10));
                    rate = BinaryPrimitives.ReadInt32LittleEndian(b.AsSpan(i + 12));
                    bits = BinaryPrimitives.ReadInt16LittleEndian(b.AsSpan(i + 22));
                }
                else if (id == "data")
                    return channels * rate * bits == 0 ? 0 : size / (channels * rate * (bits / 8f));
                i += 8 + size + (size & 1);
            }
            return 0;
        }
    }

    public class GUISkin : Object { public GUIStyle button { get; set; } = new GUIStyle(); }
    public class GUIStyle { public GUIStyleState active { get; set; } = new GUIStyleState(); }
    public class GUIStyleState { public Texture2D background { get; set; } }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        internal static RuntimePlatform platformValue = RuntimePlatform.LinuxPlayer;
        internal static NetworkReachability reachability = NetworkReachability.NotReachable;
        internal static List<string> openedURLs = new List<string>();

        public static RuntimePlatform platform => platformValue;
        /// <summary>
        /// This reports NotReachable until the internal field is changed, whatever the real network
        /// state, unlike Unity, which queries the device.
        /// </summary>
        public static NetworkReachability internetReachability => reachability;
        public static void LoadLevel(string name) => Host.LoadLevel(name);
        /// <summary>
        /// The URL is only recorded in openedURLs and nothing is opened, where Unity hands it to
        /// the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) => openedURLs.Add(url);

        internal static void Reset()
        {
            platformValue = RuntimePlatform.LinuxPlayer;
            reachability = NetworkReachability.NotReachable;
            openedURLs.Clear();
        }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        internal static int widthValue = 960, heightValue = 640;
        public static int width => widthValue;
        public static int height => heightValue;
        /// <summary>
        /// Setting the orientation or sleep timeout only stores the value, whereas on a device
        /// Unity would rotate the screen or change its sleep behaviour.
        /// </summary>
        public static ScreenOrientation orientation { get; set; }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        internal static void Reset()
        {
            widthValue = 960; heightValue = 640;
            orientation = ScreenOrientation.Unknown;
            sleepTimeout = SleepTimeout.SystemSetting;
        }
    }

    public static class Debug
    {
        internal static List<string> logs = new List<string>();
        internal static List<(Vector3 start, Vector3 end, Color color)> lines = new List<(Vector3 start, Vector3 end, Color color)>();

        public static void Log(object message) { logs.Add(Text(message)); Console.WriteLine(logs[^1]); }
        public static void LogWarning(object message) { logs.Add("Warning: " + Text(message)); Console.Error.WriteLine(logs[^1]); }
        public static void LogError(object message) { logs.Add("Error: " + Text(message)); Console.Error.WriteLine(logs[^1]); }
        public static void DrawLine(Vector3 start, Vector3 end) => DrawLine(start, end, Color.white);
        /// <summary>
        /// Lines are only recorded in Debug.lines and never drawn, where Unity shows them in the
        /// Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) => lines.Add((start, end, color));
        static string Text(object m) => m?.ToString() ?? "Null";

        internal static void Reset() { logs.Clear(); lines.Clear(); }
    }

    public static class Gizmos
    {
        internal static List<(Vector3 start, Vector3 end, Color color)> lines = new List<(Vector3 start, Vector3 end, Color color)>();
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) => lines.Add((from, to, color));
        internal static void Reset() { lines.Clear(); color = Color.white; }
    }
}
