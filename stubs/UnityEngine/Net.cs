// Engine stand-in: WWW (real HTTP through HttpClient, or a file:// read), AssetBundle (the stand-in's own
// bundle files: {"scenes": [...], "manifest": {"<bundleName>": "<hash>"}}), Hash128 and JsonUtility.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();

        readonly string url;
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        readonly Task download;
        volatile bool done;
        volatile float progressValue;
        byte[] data = new byte[0];
        string errorText;
        AssetBundle bundle;
        bool bundleLoaded;
        readonly float madeAt = Time.realtimeSinceStartup;
        readonly TaskCompletionSource<bool> connection = new TaskCompletionSource<bool>();
        static WWW lastWebRequest;

        /// <summary>Starts the download at once, in the background.</summary>
        public WWW(string url)
        {
            this.url = url;
            download = Task.Run(Download);
            if (!url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) lastWebRequest = this;
        }

        /// <summary>Whether the latest web request reached its server (waiting up to 2 s for it to connect):
        /// this machine's network is the game's servers, so Application.internetReachability answers from it.</summary>
        internal static bool NetworkReachable()
        {
            WWW last = lastWebRequest;
            return last == null || !last.connection.Task.Wait(2000) || last.connection.Task.Result;
        }

        internal static void ForgetNetwork() { lastWebRequest = null; }

        async Task Download()
        {
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile) data = File.ReadAllBytes(uri.LocalPath);
                else
                {
                    using HttpResponseMessage response = await client.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead, cancel.Token);
                    connection.TrySetResult(true);
                    long? length = response.Content.Headers.ContentLength;
                    using Stream stream = await response.Content.ReadAsStreamAsync(cancel.Token);
                    MemoryStream buffer = new MemoryStream();
                    byte[] chunk = new byte[81920];
                    int n;
                    while ((n = await stream.ReadAsync(chunk, cancel.Token)) > 0)
                    {
                        buffer.Write(chunk, 0, n);
                        if (length > 0) progressValue = Math.Min(1f, (float)buffer.Length / length.Value);
                    }
                    data = buffer.ToArray();
                    if (!response.IsSuccessStatusCode) errorText = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                errorText = e.Message;
                connection.TrySetResult(!(e is HttpRequestException));
            }
            progressValue = 1f;
            done = true;
        }

        /// <summary>As in Unity, a download is not done in the frame that made it; after that a pending download
        /// is given up to 20 ms of real time per look, as a frame lasts that long in Unity.</summary>
        public bool isDone { get { if (Time.realtimeSinceStartup == madeAt) return false; if (!done) download.Wait(20); return done; } }
        public float progress { get { return Time.realtimeSinceStartup == madeAt ? 0f : progressValue; } }
        public override bool keepWaiting { get { return !isDone; } }
        public string error { get { return done ? errorText : null; } }

        /// <summary>As in Unity, a local file is waited for, and a web download that is not done yet gives nothing.</summary>
        bool WaitUntilDoneIfPossible()
        {
            if (done && Time.realtimeSinceStartup != madeAt) return true;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                download.Wait();
                return true;
            }
            Debug.LogError("You are trying to load data from a www stream which has not completed the download yet.\nYou need to yield the download or wait until isDone returns true.");
            return false;
        }

        public byte[] bytes { get { return WaitUntilDoneIfPossible() ? data : new byte[0]; } }

        public string text
        {
            get { return WaitUntilDoneIfPossible() ? Encoding.UTF8.GetString(data).TrimStart('\uFEFF') : ""; }
        }

        /// <summary>The downloaded bundle, loaded on first use; null if the download failed.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (!WaitUntilDoneIfPossible()) return null;
                if (!bundleLoaded)
                {
                    bundleLoaded = true;
                    if (errorText == null) bundle = AssetBundle.Load(url, data);
                }
                return bundle;
            }
        }

        public void Dispose() { cancel.Cancel(); }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }

        /// <summary>Downloads as the constructor does; nothing is cached.</summary>
        public static WWW LoadFromCacheOrDownload(string url, Hash128 hash) { return new WWW(url); }
    }

    public class AssetBundle : Object
    {
        static readonly List<AssetBundle> loaded = new List<AssetBundle>();

        class BundleFile
        {
            public string[] scenes { get; set; }
            public Dictionary<string, string> manifest { get; set; }
        }

        readonly string source;
        readonly string[] scenes = new string[0];
        readonly Dictionary<string, string> manifest;

        /// <summary>A bundle a script makes holds no loaded data, so it compares equal to null, as in Unity.</summary>
        public AssetBundle() { destroyed = true; }

        AssetBundle(string source, BundleFile file)
        {
            this.source = source;
            name = source.Substring(source.LastIndexOf('/') + 1);
            scenes = file.scenes ?? new string[0];
            manifest = file.manifest;
        }

        internal static AssetBundle Load(string source, byte[] data)
        {
            if (loaded.Exists(b => b.source == source))
            {
                Debug.LogError("The AssetBundle '" + source + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                return null;
            }
            BundleFile file = null;
            try { file = JsonSerializer.Deserialize<BundleFile>(data); }
            catch (JsonException) { }
            if (file == null)
            {
                Debug.LogError("The AssetBundle '" + source + "' could not be loaded.");
                return null;
            }
            AssetBundle bundle = new AssetBundle(source, file);
            loaded.Add(bundle);
            return bundle;
        }

        /// <summary>Unloads every loaded bundle (the engine does at a new start: a fresh process).</summary>
        public static void UnloadAllAssetBundles(bool unloadAllObjects)
        {
            foreach (AssetBundle bundle in loaded.ToArray()) bundle.Unload(unloadAllObjects);
        }

        public string[] GetAllScenePaths() { return (string[])scenes.Clone(); }

        public Object LoadAsset(string name)
        {
            if (name != "AssetBundleManifest" || manifest == null) return null;
            return new AssetBundleManifest(manifest) { name = name };
        }

        /// <summary>Unloads the bundle, which then compares equal to null.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            loaded.Remove(this);
            destroyed = true;
        }
    }

    public class AssetBundleManifest : Object
    {
        readonly Dictionary<string, string> hashes;

        internal AssetBundleManifest(Dictionary<string, string> hashes) { this.hashes = hashes; }

        /// <summary>The bundle's hash, or a zero hash for a bundle the manifest does not name.</summary>
        public Hash128 GetAssetBundleHash(string assetBundleName)
        {
            return hashes.TryGetValue(assetBundleName, out string hash) ? Hash128.Parse(hash) : new Hash128();
        }
    }

    public struct Hash128 : IEquatable<Hash128>
    {
        readonly ulong high, low;

        Hash128(ulong high, ulong low) { this.high = high; this.low = low; }

        /// <summary>Reads up to 32 hex digits; missing digits are zero, so "" gives the zero hash.</summary>
        public static Hash128 Parse(string hashString)
        {
            StringBuilder hex = new StringBuilder(32);
            foreach (char c in hashString ?? "")
            {
                if (hex.Length == 32 || !Uri.IsHexDigit(c)) break;
                hex.Append(c);
            }
            string s = hex.ToString().PadRight(32, '0');
            return new Hash128(ulong.Parse(s.Substring(0, 16), NumberStyles.HexNumber), ulong.Parse(s.Substring(16), NumberStyles.HexNumber));
        }

        public override string ToString() { return high.ToString("x16") + low.ToString("x16"); }

        public bool Equals(Hash128 other) { return high == other.high && low == other.low; }
        public override bool Equals(object obj) { return obj is Hash128 h && Equals(h); }
        public override int GetHashCode() { return HashCode.Combine(high, low); }
        public static bool operator ==(Hash128 a, Hash128 b) { return a.Equals(b); }
        public static bool operator !=(Hash128 a, Hash128 b) { return !a.Equals(b); }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>Reads public fields; an empty string gives null, as in Unity.</summary>
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default(T);
            try { return JsonSerializer.Deserialize<T>(json, options); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
        }
    }
}

namespace UnityEngine.Networking
{
    internal static class NetworkingNamespace { }
}
