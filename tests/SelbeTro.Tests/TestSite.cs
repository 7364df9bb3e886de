/*
 * Serves page strings over HTTP on a loopback port picked at construction, from one background
 * thread, and logs every request into Received. Tests may add pages while it serves, so both
 * collections are locked because the test thread and the serving thread share them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SelbeTro.Tests
{
    /// <summary>
    /// A small web site on 127.0.0.1 (a free port) serving the pages it is given; it records the
    /// form data posted or sent to it.
    /// </summary>
    sealed class TestSite : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, string> _pages = new Dictionary<string, string>();
        public readonly List<string> Received = new List<string>();
        public readonly string Root;

        public TestSite()
        {
            // Binding port 0 lets the system pick a free port; the probe is stopped so that the
            // HttpListener can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Root = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(Root);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Pages are keyed by path without a leading slash, e.g. "goods1.html".
        /// </summary>
        public string this[string path]
        {
            set { lock (_pages) _pages[path] = value; }
        }

        public string Url(string path)
        {
            return Root + path;
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                // GetContext throws once Dispose closes the listener, and that ends the serving
                // thread.
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                string path = context.Request.Url.AbsolutePath.TrimStart('/');
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                // Each entry is the method, the path, then the query without its question mark
                // followed directly by the body; e.g. a POST of a=1 to form.html gives "POST
                // form.html a=1".
                lock (Received) Received.Add(context.Request.HttpMethod + " " + path + " " + context.Request.Url.Query.TrimStart('?') + body);
                string page;
                lock (_pages) _pages.TryGetValue(path, out page);
                byte[] bytes = Encoding.UTF8.GetBytes(page ?? "<html><body>not found</body></html>");
                // Paths with no page get a 404 and a placeholder page; .xml paths are sent as XML,
                // all others as HTML.
                context.Response.StatusCode = page == null ? 404 : 200;
                context.Response.ContentType = path.EndsWith(".xml") ? "text/xml; charset=utf-8" : "text/html; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
