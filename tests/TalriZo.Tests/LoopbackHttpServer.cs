using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace TalriZo.Tests
{
    /// <summary>
    /// Serves the same bytes for every request on 127.0.0.1, until disposed; given a gate, each
    /// answer waits until the gate is set.
    /// </summary>
    internal class LoopbackHttpServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public LoopbackHttpServer(byte[] body, ManualResetEventSlim gate = null)
        {
            Url = $"http://127.0.0.1:{Helpers.FreePort()}/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            Task.Run(() =>
            {
                while (_listener.IsListening)
                {
                    var context = _listener.GetContext();
                    gate?.Wait();
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
        }

        public string Url { get; }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
