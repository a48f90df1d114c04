// Stand-in for the game's login server and gateway: the web server the client fetches its AppConfig and notice from (plain GET of a file).
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace ServerStandIn
{
    /// <summary>
    /// Serves the files of one folder on http://127.0.0.1:port/: a GET of /a/b.xml answers the
    /// file root/a/b.xml (the query string, such as the client's "?p=ticks", is ignored); any
    /// other path, or a path leaving the folder, gets 404.
    /// </summary>
    public class FileServer
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string root;

        public FileServer(int port, string root)
        {
            this.root = string.IsNullOrEmpty(root) ? null : Path.GetFullPath(root);
            listener.Prefixes.Add("http://" + IPAddress.Loopback + ":" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            if (root == null)
                Log.Info("http", "no --http-root: every request gets 404");
            new Thread(Loop) { IsBackground = true, Name = "http" }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Loop()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(ctx));
            }
        }

        private void Answer(HttpListenerContext ctx)
        {
            HttpListenerResponse res = ctx.Response;
            string path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath);
            string file = Resolve(path);
            try
            {
                if (ctx.Request.HttpMethod != "GET" && ctx.Request.HttpMethod != "HEAD")
                {
                    res.StatusCode = 405;
                }
                else if (file == null)
                {
                    res.StatusCode = 404;
                }
                else
                {
                    byte[] bytes = File.ReadAllBytes(file);
                    res.StatusCode = 200;
                    res.ContentType = ContentType(file);
                    res.ContentLength64 = bytes.Length;
                    if (ctx.Request.HttpMethod == "GET")
                        res.OutputStream.Write(bytes, 0, bytes.Length);
                }
                Log.Info("http", ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery + " -> " + res.StatusCode);
            }
            catch (Exception e) when (e is IOException || e is HttpListenerException || e is UnauthorizedAccessException)
            {
                Log.Info("http", ctx.Request.HttpMethod + " " + path + " failed: " + e.Message);
                try
                {
                    res.StatusCode = 404;
                }
                catch (InvalidOperationException)
                {
                }
            }
            finally
            {
                try
                {
                    res.Close();
                }
                catch (HttpListenerException)
                {
                }
            }
        }

        private string Resolve(string urlPath)
        {
            if (root == null)
                return null;
            string rel = urlPath.TrimStart('/');
            if (rel.Length == 0)
                return null;
            string full = Path.GetFullPath(Path.Combine(root, rel));
            string prefix = root.EndsWith(Path.DirectorySeparatorChar) ? root : root + Path.DirectorySeparatorChar;
            if (!full.StartsWith(prefix, StringComparison.Ordinal) || !File.Exists(full))
                return null;
            return full;
        }

        private static string ContentType(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".xml": return "text/xml; charset=utf-8";
                case ".txt": return "text/plain; charset=utf-8";
                case ".json": return "application/json";
                case ".html": case ".htm": return "text/html; charset=utf-8";
                default: return "application/octet-stream";
            }
        }
    }
}
