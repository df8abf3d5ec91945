/*
 * Client side of the update protocol. It connects to the server named in AutoUpdate.xml and echoes
 * back the identity number the server sends first. It then asks for the file list for an update
 * key, picks local files that are missing or differ by MD5, downloads them into a __Update__
 * folder and copies them over the installed files. Update drives the whole sequence and starts and
 * stops the connection itself, while the OnUpdate event reports progress after each chunk. If the
 * config's isEnabled attribute is not TRUE, no connection is made and Update returns at once.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Xml;
using System.IO;

namespace Selvirio.AutoUpdate
{
    /// <summary>
    /// Receives the file being downloaded, the bytes read for it so far, the bytes read across all
    /// files in this Update, and the total size of every file to download.
    /// </summary>
    public delegate void UpdateFileEventHandler(FileInfo current, int curReadSize, long totalReadSize, long totalSize);

    /// <summary>
    /// 自动更新 - 客户端
    /// </summary>
    public class AutoUpdateClient : AutoUpdateBase
    {
        /// <summary>
        /// Running byte count across every file downloaded in one Update call. It is reset before
        /// the download loop and passed to OnUpdate.
        /// </summary>
        private long totalReadSize;
        private TcpClient client;
        private StreamReWriter reWriter;
        private NetworkStream stream;

        private UpdateFileEventHandler onUpdate;

        /// <summary>
        /// 更新时发生
        /// </summary>
        public event UpdateFileEventHandler OnUpdate
        {
            add { this.onUpdate += value; }
            remove { this.onUpdate -= value; }
        }

        public AutoUpdateClient()
        {
            string currentDir = AutoUpdateBase.CurrentDirectory;
            // Downloads are staged here, below the install directory, and the folder is deleted at
            // the end of Update.
            this.tempDir = Path.Combine(currentDir, "__Update__");
        }


        
        private bool isEnabled = true;
        private readonly string tempDir;

        public override void OnStart()
        {
            XmlDocument d = new XmlDocument();
            // Reads AutoUpdate.xml by its fixed name rather than through ConfigFile.
            string xml = Path.Combine(CurrentDirectory, "AutoUpdate.xml");
            d.Load(xml);

            XmlElement autoUpdate = d.DocumentElement;
            string isEnabled = autoUpdate.GetAttribute("isEnabled");
            // GetAttribute returns an empty string when the attribute is absent, so a missing
            // isEnabled disables updates. ToUpper and Trim make the test lenient, so " true " also
            // enables.
            if (!String.Equals(isEnabled.ToUpper().Trim(), "TRUE"))
                this.isEnabled = false;

            if (!this.isEnabled)
            {
                return;
            }

            XmlNode serverNode = autoUpdate.SelectSingleNode(string.Format("ServerSetting"));
            string serverAddress = serverNode.Attributes["serverAddress"].Value;
            int port = Int32.Parse(serverNode.Attributes["port"].Value);            

            this.client = new TcpClient();
            client.Connect(serverAddress, port);
            this.stream = client.GetStream();
            this.reWriter = new StreamReWriter(this.stream);

            // Handshake: the server first sends an Int32 identity and accepts no command until the
            // client echoes the same value.
            int clientIdentity = this.reWriter.ReadInt32();
            this.reWriter.WriteInt32(clientIdentity);            
        }

        protected override void OnStop()
        {
            if (this.client != null)
            {
                if (!this.isEnabled)
                {
                    return;
                }

                // ShutDown (byte 0) tells the server to close and forget this client before the
                // socket is closed here.
                if (this.IsStarted)
                {
                    this.reWriter.WriteByte((byte)AutoUpdateCommand.Command_ShutDown);
                }
                this.client.Client.Close();
                this.client.Close();
            }
        }

        public IList<FileInfo> GetFileInfos(string updateKey)
        {
            if (!this.IsStarted)
            {
                throw new InvalidOperationException("not started!");
            }
            reWriter.WriteByte((byte)AutoUpdateCommand.Command_GetUpdateInfos);
            reWriter.WriteString(updateKey);

            IList<FileInfo> result = FileInfo.ReadListFromStream(this.reWriter);
            return result;
        }

        public void Update(string updateKey, out bool needReset)
        {
            needReset = false;
            if (!this.IsStarted)
            {
                Start();
            }

            if (!this.isEnabled)
            {
                return;
            }

            // Removes files that the rename fallback below gave the ._delete_ suffix during an
            // earlier call.
            string[] deleteFiles = Directory.GetFiles(AutoUpdateBase.CurrentDirectory, "*._delete_", SearchOption.AllDirectories);
            foreach (string file in deleteFiles)
            {
                File.Delete(file);
            }

            IList<FileInfo> shoudUpdateFileInfos = new List<FileInfo>();
            IList<FileInfo> fileInfos = this.GetFileInfos(updateKey);

            IList<FileInfo> notUpdateFile = new List<FileInfo>();

            if (!Directory.Exists(this.tempDir))
            {
                Directory.CreateDirectory(this.tempDir);
            }

            long totalSize = 0;
            foreach (FileInfo info in fileInfos)
            {
                string targetFilePath = Path.Combine(AutoUpdateBase.CurrentDirectory, info.TargetRelativePath);
                string targetDir = Path.GetDirectoryName(targetFilePath);
                if (!Directory.Exists(targetDir))
                {
                    Directory.CreateDirectory(targetDir);
                }

                // OnlyNotExists downloads a file only when it is absent. VerifySignature also
                // downloads when the local MD5 hex differs from the server's, and both sides build
                // that hex with Md5Cryptography in lowercase.
                bool shouldUpdate = false;
                switch (info.UpdateType)
                {
                    case FileUpdateType.OnlyNotExists:
                        shouldUpdate = File.Exists(targetFilePath) == false;
                        break;
                    case FileUpdateType.VerifySignature:
                        if (!File.Exists(targetFilePath))
                        {
                            shouldUpdate = true;
                        }
                        else
                        {
                            shouldUpdate = !Md5Cryptography.ComputeFileHash(targetFilePath).Equals(info.FileSignature);
                        }
                        break;
                }

                if (shouldUpdate)
                {
                    shoudUpdateFileInfos.Add(info);
                    // The sum of all selected file sizes, used as the total in progress callbacks.
                    totalSize += info.FileSize;
                }
            }

            this.totalReadSize = 0;
            foreach (FileInfo info in shoudUpdateFileInfos)
            {
                this.DownloadFile(updateKey, info, totalSize);
            }

            foreach (FileInfo info in shoudUpdateFileInfos)
            {
                string source = Path.Combine(this.tempDir, info.ServerRelativePath);

                string target = Path.Combine(AutoUpdateBase.CurrentDirectory, info.TargetRelativePath);
                try
                {
                    // Overwrites in place. If this throws, for example because the target is in
                    // use, the file is queued for the rename fallback and needReset becomes true.
                    File.Copy(source, target, true);
                    File.Delete(source);
                }
                catch
                {
                    needReset = true;
                    notUpdateFile.Add(info);
                }
            }

            if (notUpdateFile.Count > 0)
            {
                foreach (FileInfo info in notUpdateFile)
                {
                    string source = Path.Combine(this.tempDir, info.ServerRelativePath);

                    string target = Path.Combine(AutoUpdateBase.CurrentDirectory, info.TargetRelativePath);
                    string delete = target + "._delete_";
                    // Renaming the existing target frees its path so the new copy can be written
                    // there. The renamed file is deleted at the start of the next Update.
                    File.Move(target, delete);
                    File.Copy(source, target);
                    File.Delete(source);
                }
            }

            Directory.Delete(this.tempDir, true);
            // Each Update ends the connection, and the next call to Update opens a new one.
            this.Stop();
        }

        private void DownloadFile(string updateKey, FileInfo info, long totalSize)
        {
            string localPath = Path.Combine(this.tempDir, info.ServerRelativePath);
            string parentDir = Path.GetDirectoryName(localPath);
            if (!Directory.Exists(parentDir))
            {
                Directory.CreateDirectory(parentDir);
            }
            reWriter.WriteByte((byte)AutoUpdateCommand.Command_GetUpdateFile);
            this.reWriter.WriteString(updateKey);
            this.reWriter.WriteString(info.ServerRelativePath);

            // The server sends the length as an Int32 followed by the raw bytes. A length of 0,
            // which the server also sends when it cannot serve the file, produces an empty local
            // file.
            int length = this.reWriter.ReadInt32();
            using (FileStream writeStream = new FileStream(localPath, FileMode.Create))
            {
                int readSize = 0;
                while (readSize < length)
                {
                    byte[] buffer = new byte[this.ReadPageSize];
                    int offset = length - readSize;
                    // Asks for the bytes still due, capped at ReadPageSize. For example, a
                    // 12,582,912-byte file requests 5,242,880, 5,242,880 and then 2,097,152 when
                    // each read fills its request, so no byte of a later reply is consumed.
                    int realReadSize = this.reWriter.Stream.Read(buffer, 0, offset > this.ReadPageSize ? this.ReadPageSize : offset);
                    // Zero bytes means the server closed the connection before the file was
                    // complete.
                    if (realReadSize == 0)
                    {
                        throw new EndOfStreamException();
                    }
                    writeStream.Write(buffer, 0, realReadSize);
                    this.totalReadSize += realReadSize;
                    readSize += realReadSize;
                    if (this.onUpdate != null)
                    {
                        this.onUpdate(info, readSize, this.totalReadSize, totalSize);
                    }
                }
                writeStream.Close();
            }
        }
    }
}
