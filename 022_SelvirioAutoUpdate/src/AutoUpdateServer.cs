/*
 * Server side of the update protocol. It listens on a TCP port from the config, greets each
 * accepted connection with an Int32 identity and serves each client on its own thread. The first
 * value a client sends must echo that identity; after that, each byte read is a command to list
 * the files for an update key, send one file, or shut down. File lists come from the config's
 * Update element for that key, combining every file under its relativeFolder with per-file
 * settings, and files are streamed in 5 MiB chunks. A shared dictionary guarded by Lock_Clients
 * tracks clients and their handshake state, while Lock_Trans keeps command handling and Stop
 * apart.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using System.IO;
using System.Threading;
using System.Security.Cryptography;
using System.Collections;
using log4net;

namespace Selvirio.AutoUpdate
{
    /// <summary>
    /// 自动更新服务端
    /// </summary>
    public class AutoUpdateServer : AutoUpdateBase
    {
        /// <summary>
        /// Maps each connected client to whether it has echoed its identity. Entries are added
        /// unverified on accept and removed on shutdown, a failed handshake or an error.
        /// </summary>
        private readonly Dictionary<TcpClient, bool> clients = new Dictionary<TcpClient, bool>();
        private readonly ILog logger = LogManager.GetLogger(typeof(AutoUpdateServer));

        public Dictionary<TcpClient, bool> Clients
        {
            get { return this.clients; }
        }

        private void AddClient(TcpClient client, bool isVerifyed)
        {
            lock (this.Lock_Clients)
            {
                this.clients.Add(client, isVerifyed);
            }
        }

        private void RemoveClient(TcpClient client)
        {
            // The unlocked check skips locking for clients already gone, and the check is repeated
            // once the lock is held.
            if (this.clients.ContainsKey(client))
            {
                lock (this.Lock_Clients)
                {
                    if (this.clients.ContainsKey(client))
                    {
                        this.clients.Remove(client);
                    }
                }
            }
        }

        private bool ContainsClient(TcpClient client)
        {
            lock (this.Lock_Clients)
            {
                return this.clients.ContainsKey(client);
            }
        }

        private bool IsClientVerifyed(TcpClient client)
        {
            lock (this.Lock_Clients)
            {
                // The indexer throws KeyNotFoundException for a removed client, and the catch in
                // ReciveClientData then ends that client's loop.
                return this.clients[client];
            }
        }

        private void DispatchReviceCommand(TcpClient client, StreamReWriter reWriter, byte command)
        {
            switch (command)
            {
                //关闭连接
                case (byte)AutoUpdateCommand.Command_ShutDown:
                    client.Close();
                    this.RemoveClient(client);
                    break;               
                case (byte)AutoUpdateCommand.Command_GetUpdateInfos:
                    
                    string updateKey = reWriter.ReadString();
                    IList<FileInfo> infos = this.GetUpdateFileInfos(updateKey);
                    // GetUpdateFileInfos may return null. WritListToStream sends that as a count
                    // of 0, which the client reads as an empty list.
                    if (!IsDisposing)
                    {
                        lock (this.Lock_Trans)
                        {
                            if (!IsDisposing)
                            {
                                FileInfo.WritListToStream(infos, reWriter);
                            }
                        }
                    }
                    break;
                case (byte)AutoUpdateCommand.Command_GetUpdateFile:
                    this.DownLoadFile(reWriter);
                    break;
                default:
                    break;
            }
        }

        private void DownLoadFile(StreamReWriter reWriter)
        {
            string updateKey = reWriter.ReadString();
            string serverRelativePath = reWriter.ReadString();
            // Selects the Update element whose key attribute equals the key the client sent.
            string xsltPath = String.Format("/AutoUpdate/Update[@key='{0}']", updateKey);
            
            XmlNode node = this.ReadSingleNodeFromConfig(xsltPath);

            if (node == null)
            {
                if (!IsDisposing)
                {
                    lock (this.Lock_Trans)
                    {
                        if (!IsDisposing)
                        {
                            // WriteBytes(null) writes only an Int32 0, which the client's
                            // DownloadFile reads as a zero-length file. Every failure path
                            // therefore still sends a reply, keeping both ends in step.
                            reWriter.WriteBytes(null);
                        }
                    }
                }
                return;
            }

            string relativeFolder = node.Attributes["relativeFolder"].Value;
            if (String.IsNullOrEmpty(relativeFolder))
            {
                if (!IsDisposing)
                {
                    lock (this.Lock_Trans)
                    {
                        if (!IsDisposing)
                        {
                            reWriter.WriteBytes(null);
                        }
                    }
                }
                return;
            }

            // relativeFolder is resolved against the AppDomain base directory, whereas the config
            // file is found next to the executing assembly.
            string updateFolder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, relativeFolder));

            // GetFullPath collapses any .. segments in the client-supplied path before the
            // containment check. For example, folder C:\srv\Files with path ..\app.config becomes
            // C:\srv\app.config and is refused.
            string serverPath = Path.GetFullPath(Path.Combine(updateFolder, serverRelativePath));
            if (!IsInsideFolder(updateFolder, serverPath) || !File.Exists(serverPath))
            {
                if (!IsDisposing)
                {
                    lock (this.Lock_Trans)
                    {
                        if (!IsDisposing)
                        {
                            reWriter.WriteBytes(null);
                        }
                    }
                }
                return;
            }
            if (!IsDisposing)
            {
                lock (this.Lock_Trans)
                {
                    if (!IsDisposing)
                    {
                        using (FileStream fileStream = new FileStream(serverPath, FileMode.Open, FileAccess.Read))
                        {
                            // The length goes out as an Int32 before the bytes, and the client
                            // reads exactly that many bytes afterwards.
                            reWriter.WriteInt32((int)fileStream.Length);
                            int readSize = 0;
                            while (readSize < fileStream.Length)
                            {
                                byte[] buffer = new byte[this.ReadPageSize];
                                // Reads up to ReadPageSize and forwards only the bytes actually
                                // read. The loop ends once the running total reaches the file
                                // length.
                                int realReadSize = fileStream.Read(buffer, 0, this.ReadPageSize);
                                reWriter.Write(buffer, 0, realReadSize);
                                readSize += realReadSize;
                            }
                        }
                    }
                }
            }
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            string root = folder.EndsWith(Path.DirectorySeparatorChar.ToString())
                ? folder
                : folder + Path.DirectorySeparatorChar;
            return path.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        private void ReciveClientData(TcpClient client, StreamReWriter reWriter)
        {
            // Runs on one thread per client until disposal, disconnection, removal of the client,
            // a failed handshake or any exception.
            while (!IsDisposing && client.Connected)
            {
                if (IsDisposing || !client.Connected)
                {
                    return;
                }
                if (!this.ContainsClient(client))
                {
                    return;
                }
                try
                {
                    if (!this.ContainsClient(client))
                    {
                        client.Client.Shutdown(SocketShutdown.Both);
                        client.Close();
                        break;
                    }
                    else
                    {
                        if (!this.IsClientVerifyed(client))
                        {
                            //验证码验证
                            int identity = reWriter.ReadInt32();
                            // The expected value is this TcpClient's hash code, sent on accept. A
                            // mismatch closes and forgets the client.
                            if (!client.GetHashCode().Equals(identity))
                            {
                                client.Client.Shutdown(SocketShutdown.Both);
                                client.Close();
                                this.RemoveClient(client);
                                break;
                            }
                            lock (this.Lock_Clients)
                            {
                                this.clients[client] = true;
                            }
                        }
                        else
                        {
                            if (IsDisposing || !client.Connected)
                                return;

                            // Blocks until the client sends its next command byte.
                            byte command = reWriter.ReadByte();

                            // Holding Lock_Trans while a command runs makes Stop wait until the
                            // reply is finished. The locks inside DispatchReviceCommand re-enter,
                            // because Monitor locks are reentrant for the owning thread.
                            lock (this.Lock_Trans)
                            {
                                DispatchReviceCommand(client, reWriter, command);
                            }
                            
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Any read, write or config error is logged, the client is dropped from the
                    // table, and the loop exits.
                    logger.Error(exception);
                    this.RemoveClient(client);
                    break;
                }
            }
        }

        public IList<FileInfo> GetUpdateFileInfos(string updateKey)
        {
            // Both queries pick the Update element by key: the first gets its File children, the
            // second the element itself for relativeFolder.
            string xPath = String.Format("/AutoUpdate/Update[@key='{0}']/Files/File", updateKey);
            string xUpdatePath = String.Format("/AutoUpdate/Update[@key='{0}']", updateKey);
            XmlNodeList nodes = this.ReadNodesFromConfig(xPath);
            XmlNode node = this.ReadSingleNodeFromConfig(xUpdatePath);
            // A missing config file makes both helpers return null, and a key with no Update
            // element makes SelectSingleNode return null.
            if (nodes == null || node == null)
            {
                return null;
            }

            string relativeFolder = node.Attributes["relativeFolder"].Value;
            string updateFloder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, relativeFolder);
            if (!Directory.Exists(updateFloder))
            {
                return null;
            }
            updateFloder = new DirectoryInfo(updateFloder).FullName;

            List<FileInfo> infos = new List<FileInfo>();
            List<FileInfo> configInfos = new List<FileInfo>();
            // Each File element is read for filePath, targetPath, updateType and
            // isComSelfRegister. An empty targetPath falls back to filePath, and entries whose
            // file is absent on disk are skipped.
            foreach (XmlNode cNode in nodes)
            {
                FileInfo info = new FileInfo();
                info.ServerRelativePath = cNode.Attributes["filePath"].Value;
                info.TargetRelativePath = String.IsNullOrEmpty(cNode.Attributes["targetPath"].Value) ? cNode.Attributes["filePath"].Value : cNode.Attributes["targetPath"].Value;

                if (!File.Exists(Path.Combine(updateFloder,info.ServerRelativePath)))
                {
                    continue;
                }

                string updateType = cNode.Attributes["updateType"].Value;
                if (String.IsNullOrEmpty(updateType))
                {
                    info.UpdateType = FileUpdateType.VerifySignature;
                }
                else
                {
                    FileUpdateType type = FileUpdateType.VerifySignature;
                    try
                    {
                        // Case-insensitive, so "onlynotexists" maps to OnlyNotExists. An unknown
                        // value is logged and VerifySignature is kept.
                        type = (FileUpdateType)Enum.Parse(typeof(FileUpdateType), updateType, true);
                    }
                    catch 
                    {
                        logger.ErrorFormat("{0} updateType is Error!", cNode.Name);
                    }
                    info.UpdateType = type;
                }
                string isComSelfRegister = cNode.Attributes["isComSelfRegister"].Value;
                if (String.IsNullOrEmpty(isComSelfRegister))
                {
                    info.IsComSelfRegister = false;
                }
                else
                {
                    bool isRegister;
                    // An unparsable value leaves IsComSelfRegister at its default of false.
                    if (bool.TryParse(isComSelfRegister, out isRegister))
                    {
                        info.IsComSelfRegister = isRegister;
                    }
                }
                configInfos.Add(info);
            }

            // Every file under the folder is offered, not only those in the config, and unlisted
            // files get the defaults set below.
            string[] files = Directory.GetFiles(updateFloder, "*.*",SearchOption.AllDirectories);
            foreach (string file in files)
            {
                FileInfo info = new FileInfo();
                DirectoryInfo directoryInfo = new DirectoryInfo(updateFloder);
                String uFloder = directoryInfo.FullName;
                if (uFloder[uFloder.Length - 1] != '\\')
                    uFloder = uFloder + "\\";

                // Strips the folder prefix: C:\srv\Files\bin\a.dll under C:\srv\Files becomes
                // bin\a.dll.
                info.ServerRelativePath = file.Substring(uFloder.Length, file.Length - uFloder.Length);
                info.TargetRelativePath = info.ServerRelativePath;
                info.UpdateType = FileUpdateType.VerifySignature;
                info.IsComSelfRegister = false;

                System.IO.FileInfo fileInfo = new System.IO.FileInfo(file);
                FileInfo cInfo = info;
                foreach (FileInfo cFileInfo in configInfos)
                {

                    string path = Path.Combine(updateFloder, cFileInfo.ServerRelativePath);

                    System.IO.FileInfo cUpdateInfo = new System.IO.FileInfo(path);


                    // A config entry that resolves to the same full path replaces the default
                    // entry, bringing its own target path and update type.
                    if (cUpdateInfo.FullName.Equals(fileInfo.FullName))
                    {
                        cInfo = cFileInfo;
                        break;
                    }
                }
                // Signature and size are computed on each request, so they reflect the file on
                // disk at that moment.
                cInfo.FileSignature = Md5Cryptography.ComputeFileHash(file);
                cInfo.FileSize = fileInfo.Length;
                infos.Add(cInfo);
            }

            return infos;
        }
        
        private void AcceptCallback(IAsyncResult ar)
        {
            if (!this.IsDisposing)
            {
                lock (this.Lock_Dispose)
                {
                    if (!this.IsDisposing)
                    {
                        if (this.IsDisposing)
                            return;

                        try
                        {
                            // The next accept is posted before this one completes, so further
                            // clients can connect while this one is being set up.
                            listener.BeginAcceptTcpClient(new AsyncCallback(this.AcceptCallback), null);
                            TcpClient client = this.listener.EndAcceptTcpClient(ar);
                            // The client must echo this number, and ReciveClientData checks it
                            // against the same hash code.
                            int identity = client.GetHashCode();

                            this.AddClient(client, false);
                            NetworkStream stream = client.GetStream();
                            StreamReWriter reWriter = new StreamReWriter(stream);
                            reWriter.WriteInt32(identity);
                            new Thread(() =>
                                           {
                                               this.ReciveClientData(client, reWriter);
                                           }).Start();
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        private TcpListener listener;

        public override void OnStart()
        {

            XmlNode node = this.ReadSingleNodeFromConfig("/AutoUpdate/ServerSetting");
            // Port 3320 is used when the config has no ServerSetting element.
            int port = node == null ? 3320 : Int32.Parse(node.Attributes["port"].Value);

            try
            {
                listener = new TcpListener(IPAddress.Any, port);
                // Allows up to 50 pending connections in the listen backlog.
                this.listener.Start(50);
                listener.BeginAcceptTcpClient(new AsyncCallback(this.AcceptCallback), null);
                logger.Info("\tAutoUpdate Strated.\r\n\tPort:" + port);
            }
            catch
            {
                // On a startup failure the listener is stopped and the exception is not rethrown.
                if (this.listener != null)
                {
                    this.listener.Stop();
                }
            }
        }

        protected override void OnStop()
        {            
            if (this.listener != null)
            {
                this.listener.Stop();
            }
        }
        
    }

    internal delegate void TcpClientHandler(TcpClient client);
}
