// Stand-in for Unity's engine: WWW and WWWForm; a URL is answered from the local folder Engine.ServerFolder as <host>/<path>, nothing leaves the machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents) { AddField(fieldName, Convert.ToBase64String(contents ?? new byte[0])); }
        public byte[] data
        {
            get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)))); }
        }
    }

    public sealed class WWW : IDisposable
    {
        static readonly List<WWW> pending = new List<WWW>();
        readonly byte[] answer;
        readonly string failure;
        readonly int frame;
        readonly bool bundle;
        bool done;
        Texture2D tex;
        AssetBundle ab;

        public WWW(string url) : this(url, (byte[])null, null) { }
        public WWW(string url, WWWForm form) : this(url, form?.data, form?.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        /// <summary>
        /// The post data and headers are ignored here, so every request acts as a plain GET on a
        /// local file, whereas Unity sends a POST.
        /// </summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, false) { }
        WWW(string url, bool assetBundle)
        {
            this.url = url;
            bundle = assetBundle;
            frame = Time.frameCount;
            var file = Map(url);
            if (file != null && File.Exists(file)) answer = File.ReadAllBytes(file);
            else failure = file == null ? "Couldn't resolve host" : "404 Not Found";
            pending.Add(this);
        }

        /// <summary>
        /// The version and crc are ignored in this stub, with no caching or checking, whereas Unity
        /// uses them for its cache.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, true); }
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url, true); }

        static string Map(string url)
        {
            if (!Uri.TryCreate(url ?? "", UriKind.Absolute, out var uri)) return null;
            if (uri.IsFile) return uri.LocalPath;
            if (uri.Scheme != "http" && uri.Scheme != "https") return null;
            var path = Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/');
            if (path.Length == 0 || path.EndsWith("/")) path += "index";
            return Path.Combine(Engine.ServerFolder, uri.Host, path);
        }

        internal static void Tick()
        {
            foreach (var w in pending.ToArray()) if (w.frame < Time.frameCount) { w.done = true; pending.Remove(w); }
        }
        internal static void ClearAll() { pending.Clear(); }

        public string url { get; private set; }
        public bool isDone { get { return done; } }
        public float progress { get { return done ? 1f : 0f; } }
        public float uploadProgress { get { return done ? 1f : 0f; } }
        public string error { get { return done ? failure : null; } }
        public byte[] bytes { get { return done && answer != null ? answer : new byte[0]; } }
        public string text
        {
            get
            {
                var b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }
        /// <summary>
        /// Always empty in this stub, whereas Unity returns the headers of the server's response.
        /// </summary>
        public Dictionary<string, string> responseHeaders { get { return new Dictionary<string, string>(); } }
        public Texture2D texture
        {
            get { if (tex == null) { tex = new Texture2D(2, 2) { name = url }; if (answer != null) tex.LoadImage(answer); } return tex; }
        }
        public AssetBundle assetBundle
        {
            get { if (!done || failure != null && !bundle) return null; return ab ?? (ab = new AssetBundle { name = url }); }
        }
        public void Dispose() { pending.Remove(this); }
    }
}
