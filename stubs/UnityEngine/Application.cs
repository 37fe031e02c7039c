// Stand-in for the engine (UnityEngine): the static services (Application, Time, Debug, Input,
// Screen, Resources, device information) and the asset types the game loads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Supplies the engine's static services to a host with no window. Paths come from environment
    /// settings, or from a search upward for an easy folder. Time moves only when the player loop
    /// calls Advance. Input takes keys held by the host and latches them once a frame, so
    /// GetKeyDown and GetKeyUp compare this frame with the last. Debug turns .NET stack traces into
    /// the engine's frame form and raises Application.logMessageReceived, and Resources returns
    /// registered assets first, otherwise text or sound files under dataPath.
    /// </summary>
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
    public enum DeviceType { Unknown, Handheld, Console, Desktop }
    public enum NPOTSupport { None, Restricted, Full }
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian,
        Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish,
        Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian
    }

    public static class Application
    {
        /// <summary>The folder that holds Resources; the setting UNITY_DATA_PATH points it elsewhere.</summary>
        public static string dataPath = Environment.GetEnvironmentVariable("UNITY_DATA_PATH") ?? FindDataPath();
        /// <summary>The user's save folder; the setting UNITY_PERSISTENT_PATH points it elsewhere.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(savePath); return savePath; }
            set { savePath = value; }
        }
        static string savePath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".easy");
        public static string loadedLevelName = "";
        public static string unityVersion = "4.6.0f3";
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate = -1;
        public static string temporaryCachePath { get { return Path.GetTempPath(); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        public static string absoluteURL = "";
        public static string srcValue = "";
        public static string webSecurityHostUrl = "";
        public static readonly List<string> OpenedURLs = new List<string>();

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }

        static string FindDataPath()
        {
            for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "easy"))) return Path.Combine(d.FullName, "easy");
            return Directory.GetCurrentDirectory();
        }

        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        /// <summary>
        /// Unity closes the player here, but this stub only sets the flag that Engine.Run checks,
        /// and logs the call.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; Debug.Log("Application.Quit"); }
        /// <summary>No browser here: the address is printed and kept.</summary>
        public static void OpenURL(string url) { OpenedURLs.Add(url); Debug.Log("OpenURL " + url); }
    }

    public static class Time
    {
        /// <summary>Each frame advances simulated time by this step, so runs repeat exactly.</summary>
        public static float fixedStep = 1f / 30f;
        public static float time { get; private set; }
        /// <summary>
        /// deltaTime is always fixedStep, and timeScale scales neither it nor time in this stub; in
        /// Unity both follow the real frame time scaled by timeScale.
        /// </summary>
        public static float deltaTime { get { return fixedStep; } }
        public static float smoothDeltaTime { get { return fixedStep; } }
        public static float timeScale = 1f;
        public static int frameCount { get; private set; }
        internal static void Advance() { frameCount++; time += fixedStep; }
        internal static void Reset() { time = 0; frameCount = 0; }
    }

    public static class Debug
    {
        /// <summary>Where log lines go; the host prints them.</summary>
        public static Action<string> Sink = Console.WriteLine;
        static void Write(string text, LogType type, string stack, string where = "")
        {
            Sink?.Invoke((type == LogType.Log ? text : type + ": " + text) + where);
            Application.RaiseLog(text, stack, type);
        }
        public static void Log(object message) { Write(message == null ? "Null" : message.ToString(), LogType.Log, Trace(Environment.StackTrace)); }
        public static void LogWarning(object message) { Write(message?.ToString(), LogType.Warning, Trace(Environment.StackTrace)); }
        public static void LogError(object message) { Write(message?.ToString(), LogType.Error, Trace(Environment.StackTrace)); }
        public static void LogException(Exception e)
        {
            string stack = Trace(e.StackTrace ?? "");
            string top = stack.Split('\n').FirstOrDefault(l => l.Length > 0 && !l.StartsWith("System."));
            Write(e.GetType().Name + ": " + e.Message, LogType.Exception, stack, top == null ? "" : " (" + top + ")");
        }

        /// <summary>The engine's form of a stack trace: "Class:Method(args) (at file:line)", a frame a line.</summary>
        static string Trace(string dotnet)
        {
            var frames = new List<string>();
            foreach (string raw in dotnet.Split('\n'))
            {
                string f = raw.Trim();
                if (!f.StartsWith("at ")) continue;
                f = f.Substring(3);
                string where = "";
                int at = f.LastIndexOf(" in ");
                if (at >= 0)
                {
                    where = f.Substring(at + 4).Replace(":line ", ":");
                    f = f.Substring(0, at);
                }
                int paren = f.IndexOf('(');
                int dot = f.LastIndexOf('.', paren < 0 ? f.Length - 1 : paren);
                if (dot > 0) f = f.Substring(0, dot) + ":" + f.Substring(dot + 1);
                if (f.StartsWith("UnityEngine.Debug:") || f.StartsWith("System.Environment:")) continue;
                frames.Add(f + (where == "" ? "" : " (at " + where + ")"));
            }
            return string.Join("\n", frames);
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        static HashSet<KeyCode> now = new HashSet<KeyCode>();
        public static readonly List<Touch> Touches = new List<Touch>();

        /// <summary>The host (and tests) hold and let go of keys.</summary>
        public static void SetKey(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }
        internal static void BeginFrame()
        {
            before.Clear();
            before.UnionWith(now);
            now = new HashSet<KeyCode>(held);
        }
        internal static void ResetAll() { held.Clear(); before.Clear(); now.Clear(); Touches.Clear(); }
        public static bool GetKey(KeyCode k) { return now.Contains(k); }
        public static bool GetKeyDown(KeyCode k) { return now.Contains(k) && !before.Contains(k); }
        public static bool GetKeyUp(KeyCode k) { return !now.Contains(k) && before.Contains(k); }
        public static int touchCount { get { return Touches.Count; } }
        public static Touch GetTouch(int i) { return Touches[i]; }
        public static Vector3 mousePosition;
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, Menu
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static float dpi = 320f;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        /// <summary>
        /// The fullscreen argument is ignored in this stub, unlike Unity, which switches the window
        /// mode with it.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public static class SystemInfo
    {
        public static string deviceModel = "Stand-in device";
        public static string deviceName = "stand-in";
        public static DeviceType deviceType = DeviceType.Handheld;
        public static string operatingSystem = Environment.OSVersion.ToString();
        public static int processorCount = Environment.ProcessorCount;
        public static string processorType = "stand-in";
        public static int systemMemorySize = 2048;
        public static int graphicsDeviceID = 0;
        public static string graphicsDeviceName = "none", graphicsDeviceVendor = "none", graphicsDeviceVersion = "none";
        public static int supportedRenderTargetCount = 1;
        public static NPOTSupport npotSupport = NPOTSupport.Full;
        public static bool supports3DTextures, supportsAccelerometer, supportsComputeShaders, supportsGyroscope, supportsImageEffects,
            supportsInstancing, supportsLocationService, supportsRenderTextures, supportsRenderToCubemap, supportsShadows, supportsStencil,
            supportsVibration;
    }

    public static class QualitySettings
    {
        public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        /// <summary>
        /// Always level 3 in this stub, whereas Unity returns the level currently set.
        /// </summary>
        public static int GetQualityLevel() { return 3; }
    }

    public static class Profiler
    {
        /// <summary>
        /// Only an estimate in this stub: four bytes a texel for a texture and zero for anything
        /// else, where Unity reports the object's real memory.
        /// </summary>
        public static int GetRuntimeMemorySize(Object o) { return o is Texture t ? t.width * t.height * 4 : 0; }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public override string ToString() { return text; }
    }

    /// <summary>Clips are blank placeholder files: only their names matter.</summary>
    public class AudioClip : Object { }

    public class Texture : Object
    {
        public int width, height;
        /// <summary>Textures that are loaded; the host or a test adds them.</summary>
        public static readonly List<Texture> Loaded = new List<Texture>();
    }

    public class Sprite : Object { }

    public static class Resources
    {
        static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        /// <summary>The host registers the prefabs that the code loads by path.</summary>
        public static void Register(string path, Object asset) { prefabs[path] = asset; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            if (prefabs.TryGetValue(path, out Object o) && type.IsInstanceOfType(o)) return o;
            string baseName = Path.Combine(Application.dataPath, "Resources", path);
            if (type == typeof(TextAsset) || type == typeof(Object))
                foreach (string ext in new[] { ".xml", ".txt" })
                    if (File.Exists(baseName + ext))
                        return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(baseName + ext) };
            if (type == typeof(AudioClip) || type == typeof(Object))
            {
                string dir = Path.GetDirectoryName(baseName);
                if (Directory.Exists(dir) && Directory.GetFiles(dir, Path.GetFileName(baseName) + ".*").Length > 0)
                    return new AudioClip { name = Path.GetFileName(path) };
            }
            return null;
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            if (type == typeof(Texture)) return Texture.Loaded.ToArray();
            var found = Engine.Objects.SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            var typed = Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return (Object[])typed;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot;
        /// <summary>
        /// isPlaying stays true here until Stop, and PlayOneShot plays nothing but records the
        /// clip; in Unity a clip that does not loop stops by itself when it ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { lastOneShot = c; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;
        public int cullingMask = -1;
        public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); } }
        /// <summary>An orthographic camera that shows orthographicSize*2 units over the screen's height.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // The orthographic flag and the camera's rotation are ignored in this stub, while
            // Unity projects through the camera's full transform and perspective.
            float unit = orthographicSize * 2f / Screen.height;
            return transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
        }
    }

    public static class Caching
    {
        public static bool ready = true;
    }

    /// <summary>Reads bundles from plain files; a path inside an Android package cannot be opened here.</summary>
    public sealed class WWW : IDisposable
    {
        public string error { get; private set; }
        public AssetBundle assetBundle { get; private set; }
        /// <summary>
        /// Every request here has finished at once, and the version argument is ignored; in Unity
        /// the download runs over later frames, and the version decides whether the cached copy is
        /// used.
        /// </summary>
        public bool isDone { get { return true; } }
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            var w = new WWW();
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            if (url.StartsWith("jar:") || !File.Exists(path))
                w.error = "Cannot load " + url + ": no such file on this machine";
            else
                w.assetBundle = AssetBundle.Registered.TryGetValue(path, out AssetBundle b) ? b : new AssetBundle();
            return w;
        }
        public void Dispose() { }
    }

    public sealed class AssetBundle : Object
    {
        /// <summary>Bundles by file path, as a test or the host provides them.</summary>
        public static readonly Dictionary<string, AssetBundle> Registered = new Dictionary<string, AssetBundle>();
        public readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
        public Object Load(string name) { return Assets.TryGetValue(name, out Object o) ? o : null; }
        /// <summary>
        /// Unload does nothing in this stub, whereas Unity frees the bundle and, when the argument
        /// is true, the assets loaded from it.
        /// </summary>
        public void Unload(bool all) { }
    }

    /// <summary>There is no Java here: a class cannot be found.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className) { throw new Exception("java.lang.ClassNotFoundException: " + className); }
        public T Call<T>(string method, params object[] args) { return default(T); }
        public void Call(string method, params object[] args) { }
        public T GetStatic<T>(string field) { return default(T); }
        public T CallStatic<T>(string method, params object[] args) { return default(T); }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.UI { internal static class Namespace { } }
