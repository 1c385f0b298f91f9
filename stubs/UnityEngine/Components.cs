// Stands in for Unity's components, input, time, application, prefs and web request: each holds
// its values; the engine moves bodies, feeds input and advances time.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1;
        public bool simulated = true;
        public RigidbodyType2D bodyType;
    }

    public class Collider2D : Behaviour { }

    public class Collision2D
    {
        public Collider2D collider { get; }
        internal Collision2D(Collider2D collider) { this.collider = collider; }
    }

    public class SpriteRenderer : Behaviour { public Color color = Color.white; }
    public class TextMesh : Component { public string text; public Font font; public Color color = Color.white; }
    public class Camera : Behaviour { public Color backgroundColor; }
    public class Animator : Behaviour { public string state; public void Play(string stateName, int layer) => state = stateName; }
    public class Material : Object { public Color color; }
    public class Sprite : Object { }
    public class Font : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("[sound] " + clip.name);
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { Escape }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
        public float deltaTime;
    }

    public static class Input
    {
        public static Touch[] touches { get; internal set; } = new Touch[0];
        internal static KeyCode[] keys = new KeyCode[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => Array.IndexOf(keys, key) >= 0;
        // The device has no mouse button; its touches come through touches.
        public static bool GetButtonDown(string buttonName) => false;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public enum RuntimePlatform { WindowsEditor, Android }

    public static class Application
    {
        /// <summary>
        /// Fixed to Android here; Unity reports the platform the game actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static event Action quitting;
        public static void OpenURL(string url) => Console.WriteLine("[url] " + url);
        public static void Quit() => quitting?.Invoke();
    }

    public static class PlayerPrefs
    {
        /// <summary>Every saved int; the start loads and saves them.</summary>
        public static readonly SortedDictionary<string, int> Values = new SortedDictionary<string, int>();
        public static int GetInt(string key) => Values.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => Values[key] = value;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    /// <summary>A real HTTP GET, done when made; text is empty when it fails.</summary>
    public class WWW
    {
        /// <summary>
        /// The client has a 5-second timeout and bypasses any proxy.
        /// </summary>
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(5) };
        public string text { get; }

        /// <summary>
        /// Blocks until the download finishes or fails, unlike Unity, whose WWW constructor returns
        /// at once and fills text only after the download is done.
        /// </summary>
        public WWW(string url)
        {
            try { text = client.GetStringAsync(url).GetAwaiter().GetResult(); }
            catch (Exception) { text = ""; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; public Font font; public Color color = Color.white; }
    public class Image : Behaviour { public Sprite sprite; public Color color = Color.white; }
    public class Button : Behaviour { public bool interactable = true; }
}
