// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm (file:// read at once, http:// to loopback with HttpClient).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// A download. A file:// URL (or a plain path) is read at once: its query ("?p=...") is
    /// dropped, a missing file is an error, except a missing "*.unity3d", which stands for a
    /// bundle that is not written (see AssetBundle) and loads with no bytes. An http(s):// URL is
    /// fetched on a background task (GET, or POST of the form), so isDone turns true by itself
    /// and a loop on the main thread may wait for it; only the loopback host is reachable from
    /// this player, any other host fails with an error. Yielded in a coroutine, it waits until
    /// done (MoveNext is !isDone).
    /// </summary>
    public class WWW : IDisposable, IEnumerator
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        private readonly string requestUrl;
        private readonly string localPath;
        private readonly CancellationTokenSource cancel = new CancellationTokenSource();
        private volatile bool done;
        private byte[] data = new byte[0];
        private string failure;
        private long received;
        private long expected = -1;
        private AssetBundle bundle;

        public WWW(string url)
            : this(url, null, null)
        {
        }

        public WWW(string url, WWWForm form)
            : this(url, form != null ? form.data : null, form != null ? form.headers : null)
        {
        }

        private WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            requestUrl = url ?? string.Empty;
            if (IsHttp(requestUrl))
            {
                Task.Run(() => FetchAsync(postData, headers));
            }
            else
            {
                localPath = LocalPath(requestUrl);
                ReadFile();
            }
        }

        public string url
        {
            get { return requestUrl; }
        }

        public bool isDone
        {
            get { return done; }
        }

        /// <summary>The part downloaded, 0 to 1 (0 while the size is unknown).</summary>
        public float progress
        {
            get
            {
                if (done)
                {
                    return 1f;
                }
                long total = Interlocked.Read(ref expected);
                return total > 0 ? Math.Min(1f, Interlocked.Read(ref received) / (float)total) : 0f;
            }
        }

        public int bytesDownloaded
        {
            get { return (int)Interlocked.Read(ref received); }
        }

        /// <summary>Null while running and when the download worked.</summary>
        public string error
        {
            get { return done ? failure : null; }
        }

        public byte[] bytes
        {
            get { return done ? data : new byte[0]; }
        }

        public string text
        {
            get { return done ? TextAsset.Decode(data) : string.Empty; }
        }

        /// <summary>A new texture of the downloaded PNG (2x2 and blank when the bytes are no PNG it reads).</summary>
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                if (done && failure == null)
                {
                    t.LoadImage(data);
                }
                return t;
            }
        }

        /// <summary>
        /// The bundle of a "*.unity3d" URL: its folder for a local one, else a bundle that is not
        /// written (placeholders only). Null before the download is done or when it failed.
        /// </summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (!done || failure != null)
                {
                    return null;
                }
                if (bundle == null)
                {
                    bundle = AssetBundle.Open(localPath ?? Path.GetFileName(new Uri(requestUrl).AbsolutePath));
                }
                return bundle;
            }
        }

        public void Dispose()
        {
            if (!done)
            {
                cancel.Cancel();
            }
        }

        object IEnumerator.Current
        {
            get { return null; }
        }

        bool IEnumerator.MoveNext()
        {
            return !done;
        }

        void IEnumerator.Reset()
        {
        }

        private static bool IsHttp(string url)
        {
            return url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The file a file:// URL names, without its query.</summary>
        private static string LocalPath(string url)
        {
            string path = url;
            if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                path = path.Substring("file://".Length);
            }
            int query = path.IndexOf('?');
            if (query >= 0)
            {
                path = path.Substring(0, query);
            }
            if (path.Length > 2 && path[0] == '/' && path[2] == ':')
            {
                path = path.Substring(1);
            }
            if (!File.Exists(path) && !Directory.Exists(path) && path.Contains('%'))
            {
                path = Uri.UnescapeDataString(path);
            }
            return path;
        }

        private void ReadFile()
        {
            try
            {
                if (File.Exists(localPath))
                {
                    data = File.ReadAllBytes(localPath);
                }
                else if (!localPath.TrimEnd('/', '\\').EndsWith(".unity3d", StringComparison.OrdinalIgnoreCase))
                {
                    failure = "Couldn't open file " + localPath;
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
            received = data.Length;
            expected = data.Length;
            done = true;
        }

        private async Task FetchAsync(byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                Uri uri = new Uri(requestUrl);
                if (!uri.IsLoopback)
                {
                    failure = "Cannot connect to destination host " + uri.Host + " (only the loopback host is reachable from this player)";
                    return;
                }
                using (HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, uri))
                {
                    string contentType = null;
                    if (headers != null)
                    {
                        foreach (KeyValuePair<string, string> h in headers)
                        {
                            if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                            {
                                contentType = h.Value;
                            }
                            else
                            {
                                request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                            }
                        }
                    }
                    if (postData != null)
                    {
                        request.Content = new ByteArrayContent(postData);
                        request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
                    }
                    using (HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancel.Token).ConfigureAwait(false))
                    {
                        long? length = response.Content.Headers.ContentLength;
                        if (length.HasValue)
                        {
                            Interlocked.Exchange(ref expected, length.Value);
                        }
                        using (Stream stream = await response.Content.ReadAsStreamAsync(cancel.Token).ConfigureAwait(false))
                        using (MemoryStream buffer = new MemoryStream())
                        {
                            byte[] chunk = new byte[16384];
                            int n;
                            while ((n = await stream.ReadAsync(chunk, 0, chunk.Length, cancel.Token).ConfigureAwait(false)) > 0)
                            {
                                buffer.Write(chunk, 0, n);
                                Interlocked.Add(ref received, n);
                            }
                            data = buffer.ToArray();
                        }
                        if (!response.IsSuccessStatusCode)
                        {
                            failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
            }
            catch (OperationCanceledException) when (cancel.IsCancellationRequested)
            {
                failure = "Aborted";
            }
            catch (Exception e)
            {
                failure = e.InnerException != null ? e.Message + " " + e.InnerException.Message : e.Message;
            }
            finally
            {
                done = true;
            }
        }
    }

    /// <summary>Form fields, posted url-encoded (application/x-www-form-urlencoded, UTF-8).</summary>
    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> f in fields)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append('&');
                    }
                    sb.Append(WebUtility.UrlEncode(f.Key)).Append('=').Append(WebUtility.UrlEncode(f.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }
    }
}
