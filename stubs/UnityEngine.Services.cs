// Stand-in for the Unity engine's services (UnityEngine): Time, Debug, Application, PlayerPrefs, assets, WWW, Caching, media components.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// deltaTime is fixed at 0.02, and Frame advances time by it whatever timeScale holds. In
        /// Unity both vary per frame and scale with timeScale.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        internal static string Folder(string variable, string fallback)
        {
            string d = Environment.GetEnvironmentVariable(variable);
            return Path.GetFullPath(string.IsNullOrEmpty(d) ? fallback : d);
        }
        /// <summary>
        /// This is a writable folder taken from GAME_SAVE or "save" and created on demand. Unity's
        /// dataPath is the game's data folder.
        /// </summary>
        public static string dataPath { get { return Directory.CreateDirectory(Folder("GAME_SAVE", "save")).FullName; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static void LoadLevel(string name) { Runtime.LoadLevel(name); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> sPrefs;
        static string sFile;

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (sPrefs == null)
                {
                    sFile = Path.Combine(Application.dataPath, "prefs.json");
                    sPrefs = File.Exists(sFile) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(sFile)) : new Dictionary<string, string>();
                }
                return sPrefs;
            }
        }

        internal static void Unload() { sPrefs = null; }
        /// <summary>
        /// Every Set and DeleteKey rewrites the whole file at once. Unity keeps changes in memory
        /// until Save or quit.
        /// </summary>
        static void Set(string key, string value) { Prefs[key] = value; Save(); }
        static string Get(string key, char type)
        {
            string v;
            return Prefs.TryGetValue(key, out v) && v[0] == type ? v.Substring(2) : null;
        }

        public static void Save() { File.WriteAllText(sFile, JsonSerializer.Serialize(Prefs)); }
        public static void DeleteKey(string key) { Prefs.Remove(key); Save(); }
        public static void SetString(string key, string value) { Set(key, "s:" + value); }
        public static void SetInt(string key, int value) { Set(key, "i:" + value); }
        public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static float GetFloat(string key, float defaultValue)
        {
            string v = Get(key, 'f');
            return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
        public override string ToString() { return text; }
    }

    public class AssetBundle : Object
    {
        readonly string mFolder;
        internal AssetBundle(string folder) { mFolder = folder; name = Path.GetFileName(folder); }

        string FileOf(string asset)
        {
            if (mFolder == null) return null;
            return Directory.GetFiles(mFolder, "*", SearchOption.AllDirectories)
                .FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), asset, StringComparison.OrdinalIgnoreCase));
        }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }
        public Object LoadAsset(string name, Type type)
        {
            string f = FileOf(name);
            if (f == null) return null;
            // A GameObject request yields a new empty object that has only a Transform, and a
            // component type yields a fresh component on such an object. Unity returns the stored
            // prefab or asset with its content.
            if (type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset(File.ReadAllText(f)) { name = name };
            GameObject g = new GameObject(name, true);
            if (type == typeof(GameObject)) return g;
            if (!typeof(Component).IsAssignableFrom(type)) return null;
            Component c = (Component)Activator.CreateInstance(type, true);
            Runtime.Attach(g, c);
            return c;
        }
        /// <summary>
        /// This does nothing. Unity frees the bundle and, with true, also destroys the objects
        /// loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class WWW : IDisposable
    {
        readonly int mFrame;
        readonly string mPath, mError;

        public WWW(string url) : this(url, false) { }
        WWW(string url, bool bundle)
        {
            mFrame = Time.frameCount;
            string data = Application.Folder("GAME_DATA", "data");
            string rel = Uri.IsWellFormedUriString(url, UriKind.Absolute) ? Uri.UnescapeDataString(new Uri(url).AbsolutePath) : url;
            rel = rel.TrimStart('/');
            mPath = Path.Combine(data, rel);
            if (!File.Exists(mPath) && !Directory.Exists(mPath)) mPath = Path.Combine(data, Path.GetFileName(rel));
            if (bundle ? !Directory.Exists(mPath) : !File.Exists(mPath) && !Directory.Exists(mPath))
            {
                mError = "404 Not Found: " + url;
                mPath = null;
            }
        }

        /// <summary>
        /// The version is ignored and nothing is cached; the URL must name an existing folder.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, true); }

        public bool isDone { get { return Time.frameCount > mFrame; } }
        public string error { get { return isDone ? mError : null; } }
        public string text { get { return isDone && mPath != null && File.Exists(mPath) ? File.ReadAllText(mPath) : ""; } }
        public AssetBundle assetBundle { get { return isDone && mPath != null && Directory.Exists(mPath) ? new AssetBundle(mPath) : null; } }
        public void Dispose() { }
    }

    public static class Caching
    {
        public static long maximumAvailableDiskSpace { get; set; } = long.MaxValue;
        public static bool CleanCache() { return true; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Plays nothing and leaves isPlaying unchanged.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1;
        bool mPlaying;
        float mStart;
        public bool isPlaying { get { return mPlaying && Time.time < mStart + duration; } }
        public void Play() { mPlaying = true; mStart = Time.time; }
        public void Clear() { }
    }

    public class Shader : Object { }
    public class Texture2D : Object { }
    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, float> mFloats = new Dictionary<string, float>();
        public Color color;
        public void SetFloat(string name, float value) { mFloats[name] = value; }
        public float GetFloat(string name) { float v; return mFloats.TryGetValue(name, out v) ? v : 0; }
    }

    public class Renderer : Component
    {
        Material mMaterial;
        public Material material { get { return mMaterial ?? (mMaterial = new Material()); } set { mMaterial = value; } }
    }

    public class SpriteRenderer : Renderer { public Sprite sprite; }
    public class TrailRenderer : Renderer { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Material material { get; set; } = new Material();
    }
}

