// Stand-in for Unity's device and service classes (Time, Input, Application, PlayerPrefs, Debug, WWW),
// written from the calls that the game's scripts make; not Unity's source.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { None, Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition => EngineHost.pointer;
        public static bool GetMouseButtonDown(int button) => button == 0 && EngineHost.held && !EngineHost.wasHeld;
        /// <summary>
        /// Only button 0 is known here; the other mouse buttons always read as up, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && EngineHost.held;
        public static bool GetMouseButtonUp(int button) => button == 0 && !EngineHost.held && EngineHost.wasHeld;
        public static bool GetKeyDown(KeyCode key) => EngineHost.keysNow.Contains(key);
        public static int touchCount => EngineHost.touchesNow.Length;
        public static Touch[] touches => (Touch[])EngineHost.touchesNow.Clone();
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Reports the local area network whenever any non-loopback interface is up, and never the
        /// carrier network, which Unity can report.
        /// </summary>
        public static NetworkReachability internetReachability =>
            NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        public static void LoadLevel(string name) => EngineHost.levelToLoad = name;
        public static void LoadLevel(int index) => EngineHost.levelToLoad = index.ToString();
        /// <summary>
        /// Opens nothing: the link is printed and recorded for the host, where Unity hands it to
        /// the system.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
            EngineHost.OpenedUrls.Add(url);
        }
        public static void Quit()
        {
            foreach (GameObject go in EngineHost.Scene().ToList()) EngineHost.Send(go, "OnApplicationQuit", null);
            PlayerPrefs.Save();
            EngineHost.Quitted = true;
        }
    }

    // Kept in a file beside the program, so that a saved value outlives the run.
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> ints;
        static Dictionary<string, int> Ints => ints ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
        public static int GetInt(string key) => Ints.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => Ints[key] = value;
        public static void Save() => File.WriteAllLines(file, Ints.Select(p => p.Key + "=" + p.Value));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    // http(s) through HttpClient, with the http_proxy setting; file:// from disk.
    public class WWW
    {
        readonly Task<byte[]> load;
        public WWW(string url)
        {
            this.url = url;
            load = Fetch(url);
        }
        static Task<byte[]> Fetch(string url)
        {
            if (url.StartsWith("file://")) return Task.Run(() => File.ReadAllBytes(new Uri(url).LocalPath));
            string proxy = Environment.GetEnvironmentVariable("http_proxy");
            var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy), Proxy = string.IsNullOrEmpty(proxy) ? null : new WebProxy(proxy) };
            var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
            return client.GetByteArrayAsync(url);
        }
        public string url { get; }
        public bool isDone => load.IsCompleted;
        public string error => !load.IsCompleted ? null : load.IsFaulted ? load.Exception.GetBaseException().Message : null;
        public byte[] bytes => load.IsCompletedSuccessfully ? load.Result : null;
        public string text => bytes == null ? null : System.Text.Encoding.UTF8.GetString(bytes);
        public Texture2D texture
        {
            get
            {
                var image = StbImageSharp.ImageResult.FromMemory(bytes, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                var tex = new Texture2D(image.Width, image.Height);
                for (int y = 0; y < image.Height; y++)
                    for (int x = 0; x < image.Width; x++)
                    {
                        int i = ((image.Height - 1 - y) * image.Width + x) * 4;
                        tex.SetPixel(x, y, new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f));
                    }
                return tex;
            }
        }
        public override string ToString() => "WWW " + url;
    }
}
