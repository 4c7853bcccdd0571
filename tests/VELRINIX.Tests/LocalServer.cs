using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using VELRINIX.Stubs;

namespace VELRINIX.Tests
{
    /// <summary>
    /// The stand-in storage server (stubs/StorageServer), in-process on a free 127.0.0.1 port with a
    /// fresh data folder holding its sample accounts (user1/pass1 normal, prov/pass1 provisional,
    /// susp/pass1 suspended) and notices. Points Transmission.BaseUrl at it.
    /// </summary>
    public sealed class LocalServer : IDisposable
    {
        private readonly StorageServer m_objServer;

        public string DataDir { get; }
        public int Port { get; }

        public LocalServer()
        {
            TestHome.Init();
            DataDir = Path.Combine(TestHome.Dir, "server-" + Guid.NewGuid().ToString("N"));
            TcpListener objProbe = new TcpListener(IPAddress.Loopback, 0);
            objProbe.Start();
            Port = ((IPEndPoint)objProbe.LocalEndpoint).Port;
            objProbe.Stop();
            m_objServer = new StorageServer(DataDir, Port);
            m_objServer.Start();
            Transmission.BaseUrl = "http://127.0.0.1:" + Port + "/";
        }

        /// <summary>Holds every request (the server's lock) on this thread until Monitor.Exit on the object returned.</summary>
        public object Hold()
        {
            object objLock = typeof(StorageServer).GetField("m_objLock", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(m_objServer);
            System.Threading.Monitor.Enter(objLock);
            return objLock;
        }

        public void Dispose()
        {
            m_objServer.Dispose();
        }
    }
}
