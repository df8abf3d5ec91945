/*
 * Listens on a TCP port for terminals that send barcodes, and plays feedback sounds. Start binds
 * every IPv4 address on Port and begins accepting connections. Each accepted connection is sent
 * its own code and handled on a new thread, and it must echo that code before its data is passed
 * to InvokeBarcode. The accept callback, the receive threads and Stop share the clients map and
 * the validClients list, and every access to them takes lock(this). Stop closes the listener and
 * every connection, then clears the state so Start can run again.
 */
using Furious.Common;
using Furious.Communication;
using Selvirio.Device.Properties;
using log4net;
using NUnit.Framework;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Environment = System.Environment;

namespace Selvirio.Device
{
    /// <summary>
    /// <para>嵌入式终端条码设备。</para>
    /// </summary>
    [TestFixture]
    public class SocketBarcodeDevice : BarcodeDeviceBase
    {
        private const int SND_FILENAME = 0x00020000;
        /// <summary>
        /// True only while Stop is tearing down; accept callbacks and receive loops check it so
        /// they can leave early.
        /// </summary>
        private bool isDisposing = false;
        private bool isActived = false;
        private Socket socket;

        [DllImport("Winmm.dll")]
        private static extern bool PlaySound(string pszSound, IntPtr hmod, Int32 fdwSound);

        private int port = 3775;
        /// <summary>
        /// Maps each accepted socket to its stream and to the reader/writer built on that stream.
        /// Removing an entry tells that socket's receive loop to end.
        /// </summary>
        private readonly Dictionary<Socket,
                KeyValuePair<NetworkStream, StreamReWriter>> clients =
                new Dictionary<Socket, KeyValuePair<NetworkStream, StreamReWriter>>();

        /// <summary>
        /// Sockets that have echoed their code; only data from these sockets becomes barcodes.
        /// </summary>
        private readonly List<Socket> validClients = new List<Socket>();
        private readonly ILog logger = LogManager.GetLogger(typeof(SocketBarcodeDevice));

        #region public  property and method
        public int Port
        {
            get { return port; }
            set { port = value; }
        }

        public override bool SupportPlatform(PlatformID platformID)
        {
            // The listener is not offered on Windows CE.
            if (platformID == PlatformID.WinCE)

                return false;
            return true;
        }

        public override void Sound(BarcodeBeepLevel beepLevel)
        {
            // On Windows CE the sound comes from embedded resources. Elsewhere a .wav file in
            // Global.CurrentDirectory is played if it exists, and a level with no file stays
            // silent.
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                switch (beepLevel)
                {
                    case BarcodeBeepLevel.LevelInfo:
                        //信息
                        Win32.sndPlaySound(Resources.Info, 0x0005);
                        break;
                    case BarcodeBeepLevel.LevelFinish:
                        //完成
                        Win32.sndPlaySound(Resources.finish, 0x0005);
                        break;
                    case BarcodeBeepLevel.LevelError:
                        //错误
                        Win32.sndPlaySound(Resources.error, 0x0004);
                        break;
                    case BarcodeBeepLevel.LevelWarn:
                        //警告
                        Win32.sndPlaySound(Resources.warn, 0x0005);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // warn/error/info/finish.wav by value: the level's name is not used, as the value has several names.
                string file = Path.Combine(Global.CurrentDirectory, new[] { "warn", "error", "info", "finish" }[(int)beepLevel] + ".wav");
                if (File.Exists(file))
                    PlaySound(file, IntPtr.Zero, SND_FILENAME);
            }
        }

        /// <summary>
        /// 工业化交互模式，客户端和服务端(本地)交换数据
        /// </summary>
        /// <param name="client"></param>
        /// <param name="reWriter"></param>
        private void ReciveClientData(Socket client, StreamReWriter reWriter)
        {
            // Loops once per received message until Stop begins or the client is no longer in
            // clients. An unverified client's first read must be an Int32 equal to the code
            // AcceptCallback sent; anything else closes and drops that client. Reads happen
            // outside the lock, so one waiting client does not block the others.
            while (!isDisposing)
            {
                lock (this)
                {
                    if (!clients.ContainsKey(client))
                        return;
                }
                try
                {
                    bool valid;
                    lock (this)
                        valid = validClients.Contains(client);
                    if (!valid)
                    {
                        int code = reWriter.ReadInt32();
                        if (!client.GetHashCode().Equals(code))
                        {
                            client.Close();
                            lock (this)
                                clients.Remove(client);
                            return;
                        }
                        lock (this)
                            validClients.Add(client);
                    }

                    byte[] buffer = reWriter.ReadBytes();
                    string text = Encoding.ASCII.GetString(buffer, 0, buffer.Length);
                    // Empty messages are ignored instead of being raised as barcodes.
                    if (!string.IsNullOrEmpty(text))
                        InvokeBarcode(text);
                }
                catch (Exception ex)
                {
                    // Any read failure, including a closed connection, ends this client: the error
                    // is logged, the client is removed from both collections and closed, and the
                    // thread exits.
                    logger.Error(ex);
                    lock (this)
                    {
                        KeyValuePair<NetworkStream, StreamReWriter> pair;
                        if (clients.TryGetValue(client, out pair))
                        {
                            pair.Key.Close();
                            clients.Remove(client);
                        }
                        validClients.Remove(client);
                    }
                    client.Close();
                    break;
                }
            }
        }

        private void AcceptCallback(IAsyncResult ar)
        {
            if (isDisposing)
                return;
            lock (this)
            {
                if (isDisposing)
                    return;
                try
                {
                    // The next accept is requested before this one is completed, so later
                    // terminals are still accepted even if this connection fails below.
                    socket.BeginAccept(AcceptCallback, null);
                    Socket client = socket.EndAccept(ar);//Wait
                    NetworkStream stream = new NetworkStream(client);
                    StreamReWriter reWriter = new StreamReWriter(stream);
                    clients.Add(client, new KeyValuePair<NetworkStream, StreamReWriter>(stream, reWriter));

                    // The socket's hash code is the value the client must send back first;
                    // ReciveClientData checks it.
                    reWriter.WriteInt32(client.GetHashCode());
                    new Thread(() => ReciveClientData(client, reWriter)).Start();
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                }
            }
        }

        [Test]
        public override void Start()
        {
            if (isDisposing)
                return;
            if (isActived)
                return;
            lock (this)
            {
                if (isDisposing)
                    return;
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                socket.Bind(new IPEndPoint(IPAddress.Any, Port));
                // Up to 50 pending connections may queue before they are accepted.
                socket.Listen(50);
                socket.BeginAccept(AcceptCallback, null);
                isActived = true;
            }
        }

        public override void Stop()
        {
            if (isDisposing)
                return;
            lock (this)
            {
                if (isDisposing)
                    return;
                // Raised during teardown so that accept callbacks and receive loops checking it
                // stop early, and lowered in finally so the device can be started again.
                isDisposing = true;
                isActived = false;
                try
                {
                    if (socket != null)
                        socket.Close();
                    // Closing each stream and socket ends its connection; the receive threads then
                    // find their entries gone after the clears below and return.
                    foreach (var item in clients)
                    {
                        item.Value.Key.Close();
                        item.Key.Close();
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                }
                finally
                {
                    validClients.Clear();
                    clients.Clear();
                    isActived = false;
                    isDisposing = false;
                }
            }
        }
        #endregion
    }
}
