// Stand-in for the Unity engine's sprites, renderers, canvas, audio, Application and PlayerPrefs.
// Nothing is drawn or heard: each keeps the state the scripts set and read.
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    /// <summary>Blank art: a name and a size, in pixels for UI images and in units for renderers.</summary>
    public sealed class Sprite : Object
    {
        public Vector2 size { get; }

        public Sprite(string name, Vector2 size) { this.name = name; this.size = size; }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }

        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public enum SpriteMaskInteraction { None, VisibleInsideMask, VisibleOutsideMask }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] SpriteMaskInteraction m_MaskInteraction;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Color color { get => m_Color; set => m_Color = value; }
        public SpriteMaskInteraction maskInteraction { get => m_MaskInteraction; set => m_MaskInteraction = value; }

        /// <summary>The sprite's size times the lossy scale, centred on the position.</summary>
        public override Bounds bounds => m_Sprite == null ? base.bounds : new Bounds(transform.position, Vector3.Scale(m_Sprite.size, transform.lossyScale));
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public sealed class Canvas : Behaviour
    {
        [SerializeField] RenderMode m_RenderMode;

        public RenderMode renderMode { get => m_RenderMode; set => m_RenderMode = value; }
    }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("AudioSource: playing " + m_Clip);
        }
    }

    public enum SystemLanguage { Chinese, English, French, German, Japanese, Korean, Spanish, ChineseSimplified, ChineseTraditional }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static NetworkReachability? reachability;

        /// <summary>Read from the machine's network interfaces unless a host or test sets it.</summary>
        public static NetworkReachability internetReachability
        {
            get => reachability ?? (NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
            set => reachability = value;
        }

        /// <summary>The address OpenURL was last given.</summary>
        public static string LastURL { get; internal set; }

        /// <summary>Set by Quit: the host loop stops.</summary>
        public static bool HasQuit { get; internal set; }

        public static void OpenURL(string url)
        {
            LastURL = url;
            Debug.Log("Application.OpenURL: " + url);
        }

        /// <summary>OnApplicationQuit to every component, then the host loop stops.</summary>
        public static void Quit()
        {
            foreach (var c in Engine.All())
                if (c is MonoBehaviour b) Engine.Send(b, "OnApplicationQuit");
            HasQuit = true;
            Debug.Log("Application.Quit");
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
    }
}
