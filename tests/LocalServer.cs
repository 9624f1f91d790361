using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RSSAutoGen.Tests
{
    /// <summary>
    /// Answers every request on 127.0.0.1 with one text, and keeps the addresses asked for.
    /// </summary>
    public sealed class LocalServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public readonly List<string> Requests = new List<string>();
        public readonly string Url;

        public LocalServer(string answer)
        {
            // Port 0 lets the system pick a free port; the socket is stopped at once so
            // HttpListener can take the same port.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)socket.LocalEndpoint).Port + "/";
            socket.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            // A background thread, so a server left listening does not keep the test process
            // alive.
            new Thread(() => Serve(Encoding.UTF8.GetBytes(answer))) { IsBackground = true }.Start();
        }

        private void Serve(byte[] answer)
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    // The serving thread adds here while the test thread reads the list.
                    lock (Requests) Requests.Add(context.Request.RawUrl);
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
                // the listener was closed
            }
        }

        public void Dispose()
        {
            // Closing makes GetContext throw, which ends the Serve loop.
            listener.Close();
        }
    }
}
