/*
 * Serves HTTP for tests. The constructor binds to a free loopback port and starts a background
 * loop that logs each request in Requests, then answers with the current Status and Body. Status
 * and Body can be changed between calls to script different replies. Dispose closes the listener,
 * which ends the loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Alteza.Mobile.Tests.Infrastructure
{
    /// <summary>
    /// An HTTP listener on 127.0.0.1 that answers every request with Status and Body and records
    /// each request's method, path with query, Authorization header and body.
    /// </summary>
    sealed class Loopback : IDisposable
    {
        readonly HttpListener listener = new HttpListener();

        public Loopback(int status = 200, string body = "")
        {
            Status = status;
            Body = body;
            Url = "http://127.0.0.1:" + FreePort();
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            // The loop runs on the thread pool and the constructor does not wait for it. The
            // listener is already started, so requests sent right after construction are accepted.
            Task.Run(Serve);
        }

        public string Url { get; }
        public int Status { get; set; }
        public string Body { get; set; }
        public List<(string Method, string Path, string Authorization, string Body)> Requests { get; } = new List<(string, string, string, string)>();

        /// <summary>
        /// Port 0 lets the OS pick an unused port, which is read back and then released for the
        /// caller to bind.
        /// </summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // Closing the listener makes GetContextAsync throw, and the loop ends there.
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                // The whole request body is read and logged before any reply is written, so a test
                // sees the request once its call returns.
                using (var reader = new StreamReader(context.Request.InputStream))
                    lock (Requests)
                        Requests.Add((context.Request.HttpMethod, context.Request.Url.PathAndQuery, context.Request.Headers["Authorization"], reader.ReadToEnd()));
                context.Response.StatusCode = Status;
                context.Response.ContentType = "application/json";
                var bytes = Encoding.UTF8.GetBytes(Body);
                // An empty Body writes nothing, and the reply carries only the status and content
                // type.
                if (bytes.Length > 0)
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose() => listener.Close();
    }
}
