// Stand-in for the Unity engine's services: saved data, input, the platform, time, resources,
// scenes, social platforms and web requests.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public enum KeyCode { None, Escape, Space, Return }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor, WebGLPlayer }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    /// <summary>Saved data, kept in memory for the life of the engine.</summary>
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) { values[key] = value; }
        public static IEnumerable<KeyValuePair<string, object>> All => values;
    }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>Input as the host sets it; key presses last one frame, the mouse button is held until let up.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static bool mouseHeld;

        public static Vector3 mousePosition { get; set; }
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>
        /// Only button 0 can read as held, and only through SetMouse; Unity reports the other
        /// buttons too.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;

        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        /// <summary>Holds one finger at a screen point; null lifts it.</summary>
        public static void SetTouch(Vector2? position)
        {
            touches.Clear();
            if (position.HasValue) touches.Add(new Touch { position = position.Value });
        }

        public static void SetMouse(Vector3 position, bool down)
        {
            mousePosition = position;
            mouseHeld = down;
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
        }
    }

    public static class Application
    {
        /// <summary>
        /// Defaults to Android and can be set by the host, unlike Unity, where platform is
        /// read-only and names the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        public static bool isEditor => platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.LinuxEditor;

        /// <summary>
        /// Reachability is whatever was set, LAN by default, and never follows the real network as
        /// Unity's does.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// Only writes an event to the engine log; Unity opens the URL.
        /// </summary>
        public static void OpenURL(string url) => Engine.Event("open URL " + url);

        public static void Quit()
        {
            // Logs the call and sets Engine.Quitting instead of closing the player, as Unity does
            // outside the editor.
            Engine.Event("quit");
            Engine.Quitting = true;
        }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime => Engine.FrameSeconds * timeScale;
    }

    /// <summary>What the host registers: prefabs and blank placeholder sprites.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset) { assets[path] = asset; }
        public static Object Load(string path) => assets.TryGetValue(path, out Object o) ? o : null;
        public static Object Load(string path, Type type) { Object o = Load(path); return o != null && type.IsInstanceOfType(o) ? o : null; }
    }

    /// <summary>Goes to the active social platform; until one is activated, a local one whose user is not signed in.</summary>
    public static class Social
    {
        static ISocialPlatform active;

        public static ISocialPlatform Active { get => active ??= new LocalPlatform(); set => active = value; }
        public static ILocalUser localUser => Active.localUser;
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();

        internal static void Reset() { active = null; }

        class LocalPlatform : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser => this;
            public bool authenticated => false;
            public void Authenticate(Action<bool> callback) => callback(false);
            public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback(false);
            public void ReportScore(long score, string board, Action<bool> callback) => callback(false);
            public void ShowAchievementsUI() { }
            public void ShowLeaderboardUI() { }
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    /// <summary>Posts the form over HTTP in the background; done when the answer comes, with error set when the post fails.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task request;

        public string error { get; private set; }
        public bool isDone => request.IsCompleted;

        public WWW(string url, WWWForm form)
        {
            request = Post(url, form);
        }

        async Task Post(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage answer = await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
                if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
    }
}
