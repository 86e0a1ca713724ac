// Stand-in of the game's server: the HTTP side. Listens on 127.0.0.1 only, reads the form of each
// POST (application/x-www-form-urlencoded, or the query string) and answers with the JSON that
// Api builds, one request at a time.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace GameServer
{
    public sealed class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly Api api;

        public int Port { get; private set; }
        /// <summary>No line per request on the console.</summary>
        public bool Quiet { get; set; }

        /// <param name="rewardsPath">JSON file of gifts and coupons, or null for none.</param>
        /// <param name="storePath">file that keeps what clients stored across runs, or null for memory only.</param>
        public Server(string rewardsPath, string storePath)
        {
            api = new Api(Store.Load(storePath), Rewards.Load(rewardsPath));
        }

        /// <summary>Starts listening; port 0 takes a free loopback port (see Port).</summary>
        public void Start(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Port = port;
            Task.Run(Loop);
        }

        async Task Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                try { Handle(ctx); }
                catch (Exception e) { Console.Error.WriteLine("game server: " + e); try { ctx.Response.Abort(); } catch (Exception) { } }
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            NameValueCollection form = HttpUtility.ParseQueryString(req.Url.Query);
            if (req.HasEntityBody)
            {
                using StreamReader reader = new StreamReader(req.InputStream, Encoding.UTF8);
                form.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
            }
            string path = req.Url.AbsolutePath;
            string body;
            lock (api) body = api.Answer(path, form);
            int status = body == null ? 404 : 200;
            byte[] bytes = new UTF8Encoding(false).GetBytes(body ?? "{}");
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
            if (!Quiet) Console.WriteLine("game server: " + req.HttpMethod + " " + path + " -> " + status + " " + Cut(body ?? ""));
        }

        static string Cut(string s) => s.Length > 300 ? s.Substring(0, 300) + "..." : s;

        public void Dispose()
        {
            if (listener.IsListening) listener.Stop();
            listener.Close();
        }
    }
}
