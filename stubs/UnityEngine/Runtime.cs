// Stand-in for the game engine (it cannot run here): time, input, screen, saved settings, the log,
// the platform, layers, downloads and the Java bridge, each as far as the scripts use it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
        public static float time => PlayerLoop.frameCount * 0.02f;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    /// <summary>
    /// Set by the host before each frame.
    /// </summary>
    public static class Input
    {
        private static Touch[] current = new Touch[0];

        public static Touch[] touches
        {
            get => current;
            set
            {
                current = value;
                if (value.Length > 0)
                {
                    mousePosition = new Vector3(value[0].position.x, value[0].position.y, 0);
                }
            }
        }

        /// <summary>
        /// Follows the first touch.
        /// </summary>
        public static Vector3 mousePosition { get; private set; }
    }

    public static class Screen
    {
        public static int width => 1080;
    }

    /// <summary>
    /// Kept in memory, and written to a file once the host names one.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        private static string file;

        /// <summary>
        /// Reads the settings saved in path, if any, and saves every change there.
        /// </summary>
        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] pair = line.Split('=');
                    values[pair[0]] = int.Parse(pair[1]);
                }
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            if (file != null)
            {
                var lines = new List<string>();
                foreach (KeyValuePair<string, int> pair in values)
                {
                    lines.Add(pair.Key + "=" + pair.Value);
                }
                File.WriteAllLines(file, lines);
            }
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    /// <summary>
    /// Writes to standard output.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor,
        Android
    }

    /// <summary>
    /// The scripts are built for a phone, so the platform is Android.
    /// </summary>
    public static class Application
    {
        public static int targetFrameRate { get; set; }
        public static RuntimePlatform platform => RuntimePlatform.Android;
    }

    /// <summary>
    /// A layer name gets its number on first use.
    /// </summary>
    public static class LayerMask
    {
        private static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

        public static int NameToLayer(string layerName)
        {
            if (!layers.TryGetValue(layerName, out int layer))
            {
                layer = layers[layerName] = 8 + layers.Count;
            }
            return layer;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    /// <summary>
    /// An HTTP GET in the background; as a yielded IEnumerator it waits for its answer or error.
    /// </summary>
    public sealed class WWW : IEnumerator
    {
        private readonly Task<string> download;

        public WWW(string url)
        {
            download = Networking.Download.Get(url);
        }

        public bool isDone => download.IsCompleted;
        public string text => download.IsCompletedSuccessfully ? download.Result : "";
        public string error => download.IsFaulted ? download.Exception.InnerException.Message : null;

        object IEnumerator.Current => null;
        bool IEnumerator.MoveNext() => !isDone;
        void IEnumerator.Reset()
        {
        }
    }

    /// <summary>
    /// There is no Java here: each call is logged with its class and method, and gives a new
    /// AndroidJavaObject when one is asked for, else the default.
    /// </summary>
    public class AndroidJavaObject
    {
        private readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Call<object>(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Debug.Log("[java] " + className + "." + methodName + "(" + args.Length + " args)");
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + methodName + "()") : default;
        }

        public T GetStatic<T>(string fieldName)
        {
            return Call<T>(fieldName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Call<T>(methodName, args);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    /// <summary>
    /// A C# object that Java would call through the named interface; nothing calls it here.
    /// </summary>
    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface)
        {
        }
    }

    public delegate void AndroidJavaRunnable();
}

namespace UnityEngine.Networking
{
    internal static class Download
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        /// <summary>
        /// The answer's text; an answer other than success fails with its status, as "404 Not Found".
        /// </summary>
        internal static async Task<string> Get(string url)
        {
            using (HttpResponseMessage answer = await client.GetAsync(url))
            {
                if (!answer.IsSuccessStatusCode)
                {
                    throw new HttpRequestException((int)answer.StatusCode + " " + answer.ReasonPhrase);
                }
                return await answer.Content.ReadAsStringAsync();
            }
        }
    }
}
