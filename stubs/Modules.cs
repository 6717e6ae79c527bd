// Stand-in for the Unity engine: a plain replacement, not Unity. Time, input, saved prefs, the
// application, resources, downloads, logging and the built-in components the scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        internal static double time;
        internal static int frameCount;
    }

    public enum KeyCode { A, UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0 }

    /// <summary>Keys and the mouse button (Mouse0) are pressed and released by the host between frames.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> wentDown = new Dictionary<KeyCode, int>();
        static readonly Dictionary<KeyCode, int> wentUp = new Dictionary<KeyCode, int>();

        public static void Press(KeyCode key)
        {
            held.Add(key);
            wentDown[key] = Time.frameCount + 1;
        }

        public static void Release(KeyCode key)
        {
            held.Remove(key);
            wentUp[key] = Time.frameCount + 1;
        }

        internal static void Clear()
        {
            held.Clear();
            wentDown.Clear();
            wentUp.Clear();
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return wentDown.TryGetValue(key, out int frame) && frame == Time.frameCount; }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return wentUp.TryGetValue(KeyCode.Mouse0 + button, out int frame) && frame == Time.frameCount; }

        /// <summary>Vertical: up arrow 1, down arrow -1.</summary>
        public static float GetAxis(string axisName)
        {
            if (axisName != "Vertical") return 0;
            return (GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.DownArrow) ? 1 : 0);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) { return ints.TryGetValue(key, out int value) ? value : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>The scene last asked for; the host builds scenes.</summary>
        public static string loadedLevelName;
        public static int loadedLevel = -1;
        public static string openedURL;
        internal static NetworkReachability? reachability;

        /// <summary>The machine's network state, unless a test sets it.</summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                return reachability ?? (NetworkInterface.GetIsNetworkAvailable()
                    ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
            }
            set { reachability = value; }
        }

        /// <summary>The folder holding Resources/, beside the built game.</summary>
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Debug.Log("LoadLevel " + name);
        }

        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            Debug.Log("LoadLevel " + index);
        }

        public static void OpenURL(string url)
        {
            openedURL = url;
            Debug.Log("OpenURL " + url);
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>A prefab the host registered, else the text asset dataPath/Resources/path.xml, else null.</summary>
        public static Object Load(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
            string file = Path.Combine(Application.dataPath, "Resources", path + ".xml");
            return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } : null;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Texture2D : Object
    {
        public byte[] bytes;
    }

    /// <summary>Fetches an http or file URL when it is made; a coroutine yielding it resumes next frame.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };
        readonly byte[] bytes;
        public string error { get; }
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { return new Texture2D { bytes = bytes }; } }

        public WWW(string url)
        {
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile)
                {
                    bytes = File.ReadAllBytes(uri.LocalPath);
                    return;
                }
                using (HttpResponseMessage response = client.Send(new HttpRequestMessage(HttpMethod.Get, uri)))
                {
                    response.EnsureSuccessStatusCode();
                    bytes = response.Content.ReadAsByteArrayAsync().Result;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public class HideInInspector : Attribute
    {
    }

    public class Material
    {
        public Texture2D mainTexture;
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        /// <summary>Adds to the velocity along the object's own axes.</summary>
        public void AddRelativeForce(Vector3 force)
        {
            velocity = velocity + transform.rotation * force;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last played, for the host to read.</summary>
        public string playedState;

        public void Play(string stateName) { playedState = stateName; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9f;

        /// <summary>The enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return Engine.Active().Where(go => go.tag == "MainCamera")
                    .Select(go => go.GetComponent<Camera>()).FirstOrDefault(camera => camera != null && camera.enabled);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}
