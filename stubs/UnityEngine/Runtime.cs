// Stand-in for the Unity engine's services and assets: Time, Input, PlayerPrefs, Resources,
// JsonUtility, Debug, Application, LayerMask, Sprite, Texture2D, Material, audio, Canvas, Camera,
// the script attributes and WWW.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
    }

    /// <summary>Set by the host: where the pointer is, and which buttons went down for the next frame.</summary>
    public static class Input
    {
        internal static HashSet<int> s_Down = new HashSet<int>();
        public static Vector3 mousePosition { get; set; }
        public static bool GetMouseButtonDown(int button) { return s_Down.Contains(button); }
        /// <summary>Host: the button goes down at the given screen point during the next frame.</summary>
        public static void PressMouse(int button, Vector3 position) { mousePosition = position; s_Down.Add(button); }
    }

    /// <summary>Kept in memory for the life of the world.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> s_Ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) { int v; return s_Ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { s_Ints[key] = value; }
        public static bool HasKey(string key) { return s_Ints.ContainsKey(key); }
        public static void DeleteAll() { s_Ints.Clear(); }
    }

    /// <summary>Text and audio come from the Resources folder beside the program; prefabs from Engine.RegisterPrefab.</summary>
    public static class Resources
    {
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject)) { return Engine.LoadPrefab(path) as T; }
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : FromFile(file) as T;
        }

        /// <summary>All assets of the type in the folder, ordered by name.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) { return new T[0]; }
            return Directory.GetFiles(dir).OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal)
                .Select(FromFile).OfType<T>().ToArray();
        }

        /// <summary>
        /// This does nothing and returns nothing here; Unity's version starts an operation that
        /// frees assets no longer referenced and returns it.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        static Object FromFile(string file)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".wav": case ".ogg": case ".mp3": return new AudioClip { name = name };
                case ".json": case ".txt": case ".bytes": return new TextAsset(File.ReadAllText(file)) { name = name };
                default: return null;
            }
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// IncludeFields lets System.Text.Json fill public fields as well as public properties.
        /// Private fields marked SerializeField stay at their defaults, whereas Unity's JsonUtility
        /// fills them and ignores properties.
        /// </summary>
        static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>Fills the public fields of T.</summary>
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, s_Options); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message + ""); }
        public static void LogWarning(object message) { Engine.Log("Warning: " + message); }
        public static void LogError(object message) { Engine.Log("Error: " + message); }
    }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, German, Russian, French, Japanese, Korean, Spanish, Italian, Unknown }

    public static class Application
    {
        /// <summary>From the current UI culture.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentUICulture;
                switch (c.TwoLetterISOLanguageName)
                {
                    case "zh": return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                    case "en": return SystemLanguage.English;
                    case "de": return SystemLanguage.German;
                    case "ru": return SystemLanguage.Russian;
                    case "fr": return SystemLanguage.French;
                    case "ja": return SystemLanguage.Japanese;
                    case "ko": return SystemLanguage.Korean;
                    case "es": return SystemLanguage.Spanish;
                    case "it": return SystemLanguage.Italian;
                    default: return SystemLanguage.Unknown;
                }
            }
        }
        /// <summary>Opens nothing: the URL is recorded and logged.</summary>
        public static void OpenURL(string url) { Engine.Log("OpenURL: " + url); }
    }

    public static class LayerMask
    {
        public static string LayerToName(int layer)
        {
            switch (layer)
            {
                case 0: return "Default";
                case 1: return "TransparentFX";
                case 2: return "Ignore Raycast";
                case 4: return "Water";
                case 5: return "UI";
                // Only Unity's built-in layer names are known here. Any other layer gives an empty
                // string, even one that a Unity project would have named.
                default: return "";
            }
        }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    /// <summary>Real pixels; coordinates outside the texture wrap round (Unity's default repeat mode).</summary>
    public class Texture2D : Texture
    {
        Color[] m_Pixels;
        public TextureFormat format { get; private set; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width; this.height = height; this.format = format;
            m_Pixels = new Color[width * height];
        }
        int Index(int x, int y) { return Wrap(y, height) * width + Wrap(x, width); }
        static int Wrap(int v, int size) { return ((v % size) + size) % size; }
        public Color GetPixel(int x, int y) { return m_Pixels[Index(x, y)]; }
        public void SetPixel(int x, int y, Color color) { m_Pixels[Index(x, y)] = color; }
        /// <summary>
        /// Pixels are written straight into the array, so there is nothing to upload; in Unity,
        /// Apply is what copies SetPixel changes to the GPU.
        /// </summary>
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect { get { return rect; } }
        /// <summary>
        /// The pivot is dropped, so the sprite keeps only its texture and rect, while a Unity
        /// sprite stores the pivot it was given.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
    }

    public class Material : Object
    {
        Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        public void SetTexture(string name, Texture value) { m_Textures[name] = value; }
        public Texture GetTexture(string name) { Texture t; return m_Textures.TryGetValue(name, out t) ? t : null; }
    }

    public class AudioClip : Object { }
    public class AudioListener : Behaviour { }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }
        /// <summary>The clips played once, in order, for hosts and tests to read.</summary>
        public List<AudioClip> PlayedOnce = new List<AudioClip>();
        /// <summary>
        /// isPlaying stays true until Pause, whatever the clip's length, unlike Unity, where it
        /// turns false when a clip that does not loop ends. Whether the source is enabled is not
        /// checked.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { PlayedOnce.Add(clip); }
    }

    public class Camera : Behaviour { }
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)] public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

    /// <summary>
    /// A real HTTP GET in the background. A URL whose host is not loopback goes to the loopback
    /// host:port in the GAME_HTTP_LOOPBACK setting (environment variable); without it the request
    /// fails at once. Nothing leaves this machine.
    /// </summary>
    public class WWW : IDisposable
    {
        public const string LoopbackSetting = "GAME_HTTP_LOOPBACK";
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        Task m_Task;

        public string url { get; private set; }
        public string text { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return m_Task == null || m_Task.IsCompleted; } }

        public WWW(string url)
        {
            this.url = url;
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) { error = "Bad URL: " + url; return; }
            if (!uri.IsLoopback)
            {
                string to = Environment.GetEnvironmentVariable(LoopbackSetting);
                if (string.IsNullOrEmpty(to)) { error = "No loopback host set in " + LoopbackSetting + " for " + uri.Host; return; }
                UriBuilder b = new UriBuilder(uri) { Host = to.Split(':')[0], Port = to.Contains(':') ? int.Parse(to.Split(':')[1]) : 80 };
                if (!new Uri(b.Uri.GetLeftPart(UriPartial.Authority)).IsLoopback) { error = to + " is not a loopback address"; return; }
                uri = b.Uri;
            }
            m_Task = Get(uri);
        }

        async Task Get(Uri uri)
        {
            try
            {
                HttpResponseMessage r = await s_Client.GetAsync(uri).ConfigureAwait(false);
                string body = await r.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (r.IsSuccessStatusCode) { text = body; }
                else { error = (int)r.StatusCode + " " + r.ReasonPhrase; }
            }
            catch (Exception e) { error = e.Message; }
        }

        public void Dispose() { }
    }
}
