// Stand-in for the game's server: a small HTTP server on 127.0.0.1 answering the scripts' requests; see README.md.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// Answers what the scripts send (the engine stand-in's WWW rewrites their hosts to this server):
    /// POST /ping, /assetVersion, /userData, / (Behaviour RetreiveData|SaveData|SaveGameStateData|SaveInventoryData),
    /// /Inventory/Get, /itemInventory/Store|Get; GET /.../&lt;bundle name&gt; serves a bundle file.
    /// Requests are handled one by one on a background thread; state is guarded by one lock.
    /// </summary>
    public class Server : IDisposable
    {
        /// <summary>Host the bundles' downloadPath points at (RH_Downloader's), rewritten back to this server.</summary>
        public const string StorageHost = "storage.example";

        /// <summary>File in the bundle folder holding {bundleName: version}; a bundle not listed is version 1.</summary>
        public const string BundleIndexFile = "bundles.json";

        readonly object gate = new object();
        readonly Dictionary<string, Dictionary<string, string>> saves = new Dictionary<string, Dictionary<string, string>>();
        string clientVersion = "1.1";
        string bundleFolder;
        int? latestAssetVersion;
        HttpListener listener;
        Thread thread;

        /// <param name="bundleFolder">Folder whose files, in its subfolders too, are the bundles held (null: none).</param>
        public Server(string bundleFolder = null)
        {
            this.bundleFolder = bundleFolder;
        }

        /// <summary>"127.0.0.1:port" once started.</summary>
        public string Address { get; private set; }

        /// <summary>What userData answers; the client wants its own "1.1".</summary>
        public string ClientVersion
        {
            get { lock (gate) return clientVersion; }
            set { lock (gate) clientVersion = value; }
        }

        /// <summary>What checkLastestAssetVersion answers: as set, else the highest version of the bundles held (0: none).</summary>
        public int LatestAssetVersion
        {
            get { lock (gate) return latestAssetVersion ?? Bundles().Values.DefaultIfEmpty(0).Max(); }
            set { lock (gate) latestAssetVersion = value; }
        }

        public string BundleFolder
        {
            get { lock (gate) return bundleFolder; }
            set { lock (gate) bundleFolder = value; }
        }

        /// <summary>A copy of what each user saved: userID → {"inventory": json, "gameState": json}.</summary>
        public Dictionary<string, Dictionary<string, string>> Saves
        {
            get { lock (gate) return saves.ToDictionary(p => p.Key, p => new Dictionary<string, string>(p.Value)); }
        }

        public void Start(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Address = "127.0.0.1:" + port;
            thread = new Thread(Run) { IsBackground = true, Name = "GameServer" };
            thread.Start(listener);
        }

        public void Stop()
        {
            if (listener == null)
            {
                return;
            }
            listener.Close();
            thread.Join();
            listener = null;
            thread = null;
        }

        public void Dispose()
        {
            Stop();
        }

        void Run(object state)
        {
            var http = (HttpListener)state;
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = http.GetContext();
                }
                catch (Exception)
                {
                    return; // closed by Stop
                }
                int status = 200;
                string type = "text/plain; charset=utf-8";
                byte[] body;
                try
                {
                    body = Answer(context.Request, ref type);
                    if (body == null)
                    {
                        status = 404;
                        body = Encoding.UTF8.GetBytes("not found: " + context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery);
                    }
                }
                catch (Exception e)
                {
                    status = 400;
                    body = Encoding.UTF8.GetBytes(e.Message);
                }
                try
                {
                    context.Response.StatusCode = status;
                    context.Response.ContentType = type;
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                    // the client went away
                }
            }
        }

        // The reply's bytes, or null for 404.
        byte[] Answer(HttpListenerRequest request, ref string type)
        {
            string path = request.Url.AbsolutePath.TrimEnd('/');
            if (request.HttpMethod == "GET")
            {
                // /bundles/<name> (RH_Downloader); also /1_0_asset/<name>, /MelmemexStationTest/<name>.unity3d of the test tools; looked up up to the first dot, as held.
                string name = Uri.UnescapeDataString(path.Substring(path.LastIndexOf('/') + 1)).Split('.')[0];
                lock (gate)
                {
                    string file;
                    if (!BundleFiles().TryGetValue(name, out file))
                    {
                        return null;
                    }
                    type = "application/octet-stream";
                    return File.ReadAllBytes(file);
                }
            }
            string text = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            if (path == "/ping")
            {
                return Encoding.UTF8.GetBytes("pingOK");
            }
            Dictionary<string, string> fields = Fields(text);
            string user;
            fields.TryGetValue("userID", out user);
            user = user ?? string.Empty;
            string reply;
            lock (gate)
            {
                switch (path)
                {
                    case "/assetVersion":
                        reply = AssetVersion(Field(fields, "behaviour"), ref type);
                        break;
                    case "/userData":
                        reply = clientVersion;
                        break;
                    case "":
                        reply = UserData(Field(fields, "Behaviour"), user, fields, ref type);
                        break;
                    case "/itemInventory/Store":
                        fields.Remove("userID");
                        Save(user)["inventory"] = JsonSerializer.Serialize(fields);
                        reply = InventoryText(user);
                        break;
                    case "/Inventory/Get":
                    case "/itemInventory/Get":
                        reply = InventoryText(user);
                        break;
                    default:
                        return null;
                }
            }
            return Encoding.UTF8.GetBytes(reply);
        }

        string AssetVersion(string behaviour, ref string type)
        {
            switch (behaviour)
            {
                case "checkLastestAssetVersion":
                    return LatestAssetVersion.ToString();
                case "get":
                    var map = new Dictionary<string, object>();
                    Dictionary<string, string> files = BundleFiles();
                    foreach (var bundle in Bundles())
                    {
                        map[bundle.Key] = new Dictionary<string, object>
                        {
                            { "version", bundle.Value },
                            { "assetFileName", bundle.Key },
                            { "downloadPath", "http://" + StorageHost + "/bundles/" + Uri.EscapeDataString(bundle.Key) },
                            { "MD5Hash", Convert.ToHexStringLower(MD5.HashData(File.ReadAllBytes(files[bundle.Key]))) },
                        };
                    }
                    type = "application/json";
                    return JsonSerializer.Serialize(map);
                default:
                    throw new InvalidDataException("unknown behaviour: " + behaviour);
            }
        }

        string UserData(string behaviour, string user, Dictionary<string, string> fields, ref string type)
        {
            switch (behaviour)
            {
                case "RetreiveData":
                    // Absent parts are JSON null: the client checks dataDict["inventory"] == null and then uploads.
                    Dictionary<string, string> save;
                    saves.TryGetValue(user, out save);
                    type = "application/json";
                    return JsonSerializer.Serialize(new Dictionary<string, string>
                    {
                        { "inventory", save == null ? null : Field(save, "inventory") },
                        { "gameState", save == null ? null : Field(save, "gameState") },
                    });
                case "SaveData":
                case "SaveGameStateData":
                case "SaveInventoryData":
                    foreach (string key in new[] { "inventory", "gameState" })
                    {
                        if (fields.ContainsKey(key))
                        {
                            Save(user)[key] = fields[key];
                        }
                    }
                    return "OK";
                default:
                    throw new InvalidDataException("unknown Behaviour: " + behaviour);
            }
        }

        // The user's saved inventory as "key^value#key^value#" (RH_NetworkHelper/RH_DEV_POST NetworkResultParse); "" when none.
        string InventoryText(string user)
        {
            Dictionary<string, string> save;
            if (!saves.TryGetValue(user, out save) || Field(save, "inventory") == null)
            {
                return string.Empty;
            }
            var inventory = JsonSerializer.Deserialize<Dictionary<string, string>>(save["inventory"]);
            return string.Concat(inventory.Select(p => p.Key + "^" + p.Value + "#"));
        }

        Dictionary<string, string> Save(string user)
        {
            Dictionary<string, string> save;
            if (!saves.TryGetValue(user, out save))
            {
                saves[user] = save = new Dictionary<string, string>();
            }
            return save;
        }


        // Bundles held: bundle name → version (bundles.json, else 1).
        Dictionary<string, int> Bundles()
        {
            var result = new Dictionary<string, int>();
            if (bundleFolder == null || !Directory.Exists(bundleFolder))
            {
                return result;
            }
            string indexPath = Path.Combine(bundleFolder, BundleIndexFile);
            var index = File.Exists(indexPath)
                ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(indexPath))
                : new Dictionary<string, int>();
            foreach (string name in BundleFiles().Keys)
            {
                int version;
                result[name] = index.TryGetValue(name, out version) ? version : 1;
            }
            return result;
        }

        // The bundle folder's files, in its subfolders too: bundle name (the file name up to its first dot) → path.
        Dictionary<string, string> BundleFiles()
        {
            var result = new Dictionary<string, string>();
            if (bundleFolder == null || !Directory.Exists(bundleFolder))
            {
                return result;
            }
            foreach (string file in Directory.GetFiles(bundleFolder, "*", SearchOption.AllDirectories))
            {
                string name = Path.GetFileName(file);
                if (name != BundleIndexFile)
                {
                    result[name.Split('.')[0]] = file;
                }
            }
            return result;
        }

        // A JSON object of string → string, or form fields (a=b&c=d).
        static Dictionary<string, string> Fields(string text)
        {
            if (text.TrimStart().StartsWith("{"))
            {
                return JsonSerializer.Deserialize<Dictionary<string, string>>(text);
            }
            var fields = new Dictionary<string, string>();
            foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split('=', 2);
                fields[WebUtility.UrlDecode(parts[0])] = parts.Length > 1 ? WebUtility.UrlDecode(parts[1]) : string.Empty;
            }
            return fields;
        }

        static string Field(Dictionary<string, string> fields, string key)
        {
            string value;
            return fields.TryGetValue(key, out value) ? value : null;
        }
    }
}
