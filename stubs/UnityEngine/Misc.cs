// Stand-in for Unity's engine: rendering and sound placeholders, JSON, web requests, Android.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
    /// <summary>Blank placeholder for an art asset.</summary>
    public class Sprite : Object { public Sprite(string name) { this.name = name; } }
    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
        public Material(string name) { this.name = name; }
    }
    public class Gradient { public string name; public Gradient(string name) { this.name = name; } public override string ToString() => name; }

    public class Renderer : Behaviour
    {
        /// <summary>
        /// Built from the transform's position and local scale, not from the mesh's world-space box
        /// as in Unity.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.localScale);
    }

    public class MeshRenderer : Renderer
    {
        public Material material;
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true once set, while Unity clears it when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class ParticleSystem : Component
    {
        public Gradient lifetimeColor;
        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule(this);

        public struct ColorOverLifetimeModule
        {
            readonly ParticleSystem system;
            internal ColorOverLifetimeModule(ParticleSystem system) { this.system = system; }
            public Gradient color { get => system.lifetimeColor; set => system.lifetimeColor = value; }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Newtonsoft also writes public properties, which Unity's JsonUtility leaves out.
        /// </summary>
        public static string ToJson(object obj) => Newtonsoft.Json.JsonConvert.SerializeObject(obj);
        public static T FromJson<T>(string json)
        {
            try { return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json); }
            catch (Newtonsoft.Json.JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
        }
    }

    /// <summary>An HTTP GET through HttpClient, through the proxy that http_proxy names; text is "" when it fails.</summary>
    [Obsolete("Use UnityWebRequest, a fully featured replacement which is more efficient and has additional features")]
    public class WWW
    {
        static readonly ConcurrentDictionary<string, HttpClient> clients = new ConcurrentDictionary<string, HttpClient>();
        volatile bool done;
        public string text { get; private set; } = "";
        public bool isDone => done;

        public WWW(string url)
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? "";
            HttpClient client = clients.GetOrAdd(proxy, p => new HttpClient(new HttpClientHandler { UseProxy = p != "", Proxy = p != "" ? new WebProxy(p) : null }) { Timeout = TimeSpan.FromSeconds(10) });
            client.GetStringAsync(url).ContinueWith(t =>
            {
                text = t.IsCompletedSuccessfully ? t.Result : "";
                done = true;
            });
        }
    }

    /// <summary>The Java side on a phone: Call prints the method and its arguments.</summary>
    public class AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public void Call(string methodName, params object[] args) => Debug.Log(className + "." + methodName + "(" + string.Join(", ", args) + ")");
    }
}
