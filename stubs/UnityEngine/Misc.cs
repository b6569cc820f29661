// Stands in for the Unity engine's services: Debug (standard output), PlayerPrefs (a key-value file), Resources and
// TextAsset (the game's Resources folder; blank placeholder prefabs and textures), AsyncOperation, Input (no device),
// Screen (1280x720), Application (Android), and AndroidJavaObject/AndroidJavaClass (calls do nothing).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class Debug
    {
        /// <summary>
        /// Writes only the message to standard output; Unity's console also records the log type
        /// and a stack trace.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>In memory; loaded from and saved to GAME_PREFS (else game.prefs in the working folder), one line a key:
    /// key TAB type (i/f/s) TAB value, with backslash escapes for tab, newline, return and backslash.</summary>
    public class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static Dictionary<string, object> Prefs { get { if (prefs == null) Load(); return prefs; } }
        static string FilePath => Environment.GetEnvironmentVariable("GAME_PREFS") is string p && p != "" ? p : Path.Combine(Directory.GetCurrentDirectory(), "game.prefs");

        internal static void Load()
        {
            prefs = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            foreach (var line in File.ReadAllLines(FilePath))
            {
                var f = line.Split('\t');
                if (f.Length != 3) continue;
                var k = Unescape(f[0]);
                if (f[1] == "i" && int.TryParse(f[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out var i)) prefs[k] = i;
                else if (f[1] == "f" && float.TryParse(f[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var v)) prefs[k] = v;
                else if (f[1] == "s") prefs[k] = Unescape(f[2]);
            }
        }
        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Prefs)
            {
                string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float fl ? fl.ToString("R", CultureInfo.InvariantCulture) : kv.Value is int n ? n.ToString(CultureInfo.InvariantCulture) : Escape((string)kv.Value);
                sb.Append(Escape(kv.Key)).Append('\t').Append(t).Append('\t').Append(v).Append('\n');
            }
            var dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, sb.ToString());
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void DeleteKey(string key) => Prefs.Remove(key);
        public static void DeleteAll() => Prefs.Clear();
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => Prefs[key] = value;
        public static float GetFloat(string key, float defaultValue = 0f) => Prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => Prefs[key] = value;
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => Prefs[key] = value ?? "";
    }

    public class TextAsset : Object
    {
        internal byte[] data;
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        public string text => new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd();
        public byte[] bytes => data;
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Always finished with full progress, since every load here completes inside the call; in
        /// Unity an operation may still be running over later frames.
        /// </summary>
        public bool isDone => true;
        public float progress => 1f;
    }
    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    /// <summary>The game's Resources folder (copied beside the program). Text files give TextAssets; a GameObject is a
    /// blank placeholder prefab named after the asset, carrying the game script of that name if there is one; a texture
    /// is a blank Texture2D named after the path.</summary>
    public sealed class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] TextExt = { ".txt", ".json", ".bytes", ".csv", ".xml" };
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => new ResourceRequest { asset = Load<T>(path) };
        /// <summary>
        /// Frees nothing and is done at once: the cache keeps every loaded object until Host.Reset
        /// clears it, while Unity unloads assets that nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        static Object Load(string path, Type t)
        {
            string asset = path.Split('/').Last();
            if (t == typeof(Object) || t == typeof(TextAsset))
            {
                var file = TextExt.Select(e => Path.Combine(Root, path + e)).FirstOrDefault(File.Exists);
                if (file != null) return new TextAsset("") { data = File.ReadAllBytes(file), name = asset };
                if (t == typeof(TextAsset)) return null;
                var folders = path.Split('/');
                t = folders.Contains("UIPrefab") || folders.Contains("skybox") || Script(asset) != null ? typeof(GameObject) : typeof(Texture2D);
            }
            if (t != typeof(GameObject) && !t.IsAssignableFrom(typeof(Texture2D))) return null;
            string key = (t == typeof(GameObject) ? "g:" : "t:") + path;
            if (cache.TryGetValue(key, out var o) && o) return o;
            if (t == typeof(GameObject))
            {
                var g = new GameObject(asset, false) { placeholder = true };
                var s = Script(asset);
                if (s != null) g.AddComponent(s);
                o = g;
            }
            else o = new Texture2D(0, 0) { name = path };
            return cache[key] = o;
        }

        static readonly Dictionary<string, Type> scripts = new Dictionary<string, Type>();
        static Type Script(string name)
        {
            if (scripts.TryGetValue(name, out var t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies().Where(a => a != typeof(Resources).Assembly && !a.IsDynamic)
                .SelectMany(a => { try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                .FirstOrDefault(x => x.Name == name && !x.IsAbstract && typeof(MonoBehaviour).IsAssignableFrom(x));
            return scripts[name] = t;
        }
    }

    public class Input
    {
        public static Vector3 mousePosition => Vector3.zero;
        public static int touchCount => 0;
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
    }

    public sealed class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public enum RuntimePlatform { OSXPlayer = 1, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string dataPath => Folder("data");
        public static string persistentDataPath => Folder("persistent");
        static string Folder(string n) { var p = Path.Combine(Directory.GetCurrentDirectory(), n); Directory.CreateDirectory(p); return p; }
        /// <summary>
        /// Only logs the URL; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    /// <summary>No Java here: calls do nothing and give default values or blank objects.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Dispose() { }
        static T Blank<T>() => typeof(T) == typeof(AndroidJavaClass) ? (T)(object)new AndroidJavaClass("")
            : typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("") : typeof(T) == typeof(string) ? (T)(object)"" : default;
        public void Call(string methodName, params object[] args) { }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) => Blank<ReturnType>();
        public void CallStatic(string methodName, params object[] args) { }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) => Blank<ReturnType>();
        public FieldType GetStatic<FieldType>(string fieldName) => Blank<FieldType>();
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
