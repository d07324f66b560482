/*
 * Tests DataStorage and NetworkStorage, the latter against a local HttpListener running on a
 * background thread for each test instance. DataStorage is checked for resource loading with
 * progress callbacks. NetworkStorage is checked for byte and form-field requests and for its error
 * messages on a 404, a time-out and no internet. mForm is written by the server thread and polled
 * by the form test. Dispose closes the listener, which makes the blocked GetContext throw and ends
 * the serving loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CyvoVia.Gourmania.Model.Storage;
using CyvoVia.Gourmania.Storage;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StorageTests : IDisposable
    {
        private readonly HttpListener mServer = new HttpListener();
        private readonly string mUri;
        private string mForm;

        /// <summary>
        /// A local server: /ok answers "hello", /slow answers after 5 s, /form keeps the posted
        /// body, anything else is 404.
        /// </summary>
        public StorageTests()
        {
            // Binding to port 0 lets the OS pick a free port; the listener is then stopped so
            // HttpListener can claim the same port.
            TcpListener lPort = new TcpListener(IPAddress.Loopback, 0);
            lPort.Start();
            mUri = "http://127.0.0.1:" + ((IPEndPoint)lPort.LocalEndpoint).Port + "/";
            lPort.Stop();
            mServer.Prefixes.Add(mUri);
            mServer.Start();
            // A background thread does not keep the test process alive if the loop never ends.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            mServer.Close();
        }

        /// <summary>
        /// Requests are handled one at a time, so a /slow request holds back any request behind it
        /// for 5 s.
        /// </summary>
        private void Serve()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext lContext = mServer.GetContext();
                    string lPath = lContext.Request.Url.AbsolutePath;
                    if (lPath == "/slow") Thread.Sleep(5000);
                    if (lPath == "/form") mForm = new StreamReader(lContext.Request.InputStream).ReadToEnd();
                    // Only /missing gets 404; every other path gets 200, with "hello" for /ok and
                    // an empty body otherwise.
                    lContext.Response.StatusCode = lPath == "/missing" ? 404 : 200;
                    lContext.Response.Close(Encoding.UTF8.GetBytes(lPath == "/ok" ? "hello" : string.Empty), false);
                }
            }
            catch (Exception)
            {
                // The server was closed, or the client left.
            }
        }

        [Fact]
        public void LoadGivesAResourceOffTheMainThread()
        {
            IDataStorage lStorage = Engine.StartGame().Service<DataStorage>();
            List<float> lProgress = new List<float>();

            // Progress values arrive through the callback; the key has no file extension yet
            // matches en.json under Resources.
            byte[] lData = Engine.Run(() => lStorage.Load("Localization/en", lProgress.Add));

            Assert.Equal(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization", "en.json")), lData);
            Assert.NotEmpty(lProgress);
            // A missing resource yields null, and a null progress callback is accepted.
            Assert.Null(Engine.Run(() => lStorage.Load("Missing", null)));
        }

        [Fact]
        public void RequestGivesTheResponseOrThrowsWithTheUri()
        {
            INetworkStorage lStorage = Engine.StartGame().Service<NetworkStorage>();

            Assert.Equal("hello", Encoding.UTF8.GetString(Engine.Run(() => lStorage.Request(mUri + "ok", new byte[] { 1 }))));

            // The cast selects the byte-array overload; the message joins the URI, the status code
            // and its reason.
            Exception lError = Assert.Throws<Exception>(() => Engine.Run(() => lStorage.Request(mUri + "missing", (byte[])null)));
            Assert.Equal(mUri + "missing: 404 Not Found", lError.Message);

            lError = Assert.Throws<Exception>(() => Engine.Run(() => lStorage.Request(mUri + "slow", (byte[])null)));
            // The server's 5 s delay is expected to exceed the storage's request time-out.
            Assert.Equal(mUri + "slow: Time out", lError.Message);

            Application.internetReachability = NetworkReachability.NotReachable;
            Assert.False(lStorage.IsInternetReachable);
            lError = Assert.Throws<Exception>(() => Engine.Run(() => lStorage.Request(mUri + "ok", (byte[])null)));
            // With no reachability the message carries no URI.
            Assert.Equal("Internet not reachable", lError.Message);
        }

        [Fact]
        public void FormPostSendsTheFields()
        {
            INetworkStorage lStorage = Engine.StartGame().Service<NetworkStorage>();

            // The request is not awaited; the test instead polls until the server thread has
            // stored the body.
            lStorage.Request(mUri + "form", new Dictionary<string, string> { { "level", "3" }, { "name", "a b" } });

            Engine.RunUntil(() => mForm != null);
            // Fields are URL-encoded in insertion order, with the space in "a b" sent as '+'.
            Assert.Equal("level=3&name=a+b", mForm);
        }
    }
}
