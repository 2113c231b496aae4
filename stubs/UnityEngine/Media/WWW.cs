// Stand-in for UnityEngine.WWW, WWWForm, AssetBundle and AssetBundleRequest (Unity 4 API): HttpClient on a background task, done at the next frame; see README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW : YieldInstruction, IDisposable
    {
        sealed class Reply
        {
            internal byte[] bytes;
            internal string error;
        }

        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task<Reply> task;
        readonly int frame;
        Reply reply;
        AssetBundle bundle;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

        public WWW(string url, byte[] postData, Hashtable headers)
        {
            this.url = url;
            frame = Time.frameCount;
            task = Fetch(url, postData, headers);
        }

        public string url { get; private set; }

        // The request ends at the first look in a later frame (waiting for it then), so runs repeat exactly.
        public bool isDone
        {
            get
            {
                if (reply == null && Time.frameCount > frame)
                    reply = task.Result;
                return reply != null;
            }
        }

        internal override bool KeepWaiting { get { return !isDone; } }

        /// <summary>
        /// Progress jumps straight from 0 to 1; Unity reports partial progress while a download
        /// runs.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? reply.error : null; } }
        public byte[] bytes { get { return isDone ? reply.bytes : new byte[0]; } }
        public int bytesDownloaded { get { return bytes.Length; } }
        /// <summary>
        /// Every read gives a new empty Texture2D whatever the reply holds, whereas Unity decodes
        /// the downloaded image into the texture.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(); } }

        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        // The bundle's one asset is named after the bundle's file name without extension. As in the engine, a
        // bundle can't be loaded while another one of the same name is loaded and not unloaded: then it is null.
        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && isDone && reply.error == null)
                {
                    string file = url.Split('?')[0];
                    string name = Path.GetFileNameWithoutExtension(Uri.UnescapeDataString(file.Substring(file.LastIndexOf('/') + 1)));
                    if (!AssetBundle.loaded.Add(name))
                    {
                        Debug.LogError("The AssetBundle '" + url + "' can't be loaded because another AssetBundle with the same files is already loaded.");
                        return null;
                    }
                    bundle = new AssetBundle(reply.bytes, name);
                }
                return bundle;
            }
        }

        /// <summary>
        /// The version is ignored and nothing is cached, so each call downloads again, unlike
        /// Unity's versioned bundle cache.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        /// <summary>
        /// Dispose does nothing here; in Unity it aborts a request that is still running and frees
        /// its data.
        /// </summary>
        public void Dispose() { }

        static Task<Reply> Fetch(string url, byte[] postData, Hashtable headers)
        {
            if (url.StartsWith("jar:", StringComparison.Ordinal))
            {
                string inner = url.Substring(url.IndexOf("!/", StringComparison.Ordinal) + 2);
                return ReadFile(Path.Combine(Application.streamingAssetsPath, inner.StartsWith("assets/") ? inner.Substring(7) : inner));
            }
            Uri uri;
            // A URL without a scheme is taken as http, as the engine does.
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) && !Uri.TryCreate("http://" + url, UriKind.Absolute, out uri))
                return Failed("malformed URL: " + url);
            if (uri.IsFile)
                return ReadFile(uri.LocalPath);
            if (uri.Scheme != "http" && uri.Scheme != "https")
                return Failed("unsupported URL: " + url);
            var req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, uri);
            string server = Environment.GetEnvironmentVariable("RH_SERVER_ADDRESS");
            // Unlike Unity, which contacts the URL's own host, a request for any other authority
            // is sent over plain http to the RH_SERVER_ADDRESS address, with the original host in
            // X-Original-Host; if that variable is unset or empty, the request fails with an
            // error.
            if (uri.Authority != server)
            {
                if (string.IsNullOrEmpty(server))
                    return Failed("no server address set");
                req.RequestUri = new Uri("http://" + server + uri.PathAndQuery);
                req.Headers.TryAddWithoutValidation("X-Original-Host", uri.Host);
            }
            if (postData != null)
                req.Content = new ByteArrayContent(postData);
            foreach (DictionaryEntry h in headers ?? new Hashtable())
            {
                string key = h.Key.ToString(), value = Convert.ToString(h.Value, CultureInfo.InvariantCulture);
                if (key.Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                    continue;
                if (!req.Headers.TryAddWithoutValidation(key, value) && req.Content != null)
                    req.Content.Headers.TryAddWithoutValidation(key, value);
            }
            return Task.Run(() => Send(req));
        }

        static async Task<Reply> Send(HttpRequestMessage req)
        {
            try
            {
                using (HttpResponseMessage res = await client.SendAsync(req).ConfigureAwait(false))
                {
                    byte[] body = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    return new Reply { bytes = body, error = res.IsSuccessStatusCode ? null : (int)res.StatusCode + " " + res.ReasonPhrase };
                }
            }
            catch (Exception ex)
            {
                return new Reply { bytes = new byte[0], error = ex.Message };
            }
        }

        static Task<Reply> ReadFile(string path)
        {
            return File.Exists(path) ? Task.FromResult(new Reply { bytes = File.ReadAllBytes(path) }) : Failed("Couldn't open file " + path);
        }

        static Task<Reply> Failed(string error) { return Task.FromResult(new Reply { bytes = new byte[0], error = error }); }
    }

    public sealed class WWWForm
    {
        readonly List<string> fields = new List<string>();

        public void AddField(string fieldName, string value) { fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? "")); }

        public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }

        public Hashtable headers
        {
            get
            {
                var h = new Hashtable();
                h["Content-Type"] = "application/x-www-form-urlencoded";
                return h;
            }
        }
    }

    // A bundle file is one plain-format asset (prefab or asset JSON, a WAV, or else text), made its main asset.
    public sealed class AssetBundle : Object
    {
        internal static readonly HashSet<string> loaded = new HashSet<string>();
        byte[] data;
        Object main;

        internal AssetBundle(byte[] data, string name)
        {
            this.data = data;
            this.name = name;
        }

        public Object mainAsset
        {
            get
            {
                if (main == null && data != null)
                    main = AssetJson.Build(data, name, null, o => { });
                return main;
            }
        }

        public AssetBundleRequest LoadAsync(string name, Type type)
        {
            Object m = mainAsset;
            return new AssetBundleRequest(m != null && m.name == name ? Resources.AsType(m, type) : null);
        }

        // Drops the bundle's data; objects already loaded from it stay as they are.
        public void Unload(bool unloadAllLoadedObjects)
        {
            loaded.Remove(name);
            data = null;
            main = null;
        }
    }

    public sealed class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest(Object asset)
        {
            this.asset = asset;
            Engine.endOfFrameOps.Add(this);
        }

        public Object asset { get; private set; }
    }
}
