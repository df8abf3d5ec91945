/*
 * Shared base for the update client and server. It holds the started and disposing state, three
 * lock objects the subclasses use around the client table and socket writes, and the chunk size
 * for file data. It also has helpers that read XPath nodes from an XML config next to the
 * executing assembly. Start runs the subclass OnStart once and then marks the instance started,
 * Stop runs OnStop while holding Lock_Trans, and Dispose sets the disposing flag and then calls
 * Stop.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Selvirio.AutoUpdate
{
    public abstract class AutoUpdateBase : IDisposable
    {
        private readonly object lock_Dispose = new object();
        private readonly object lock_Clients = new object();
        private readonly object lock_Trans = new object();

        /// <summary>
        /// Name of the config file. The two read helpers resolve it against CurrentDirectory, and
        /// subclasses may replace it.
        /// </summary>
        private string configFile = "AutoUpdate.xml";
        /// <summary>
        /// 5 * 1024 * 1024 = 5,242,880 bytes, the largest buffer used for one read or write of file
        /// data.
        /// </summary>
        private const int readPageSize = 1024 * 1024 * 5; // 5M for each transimiton.    

        public object Lock_Dispose
        {
            get { return this.lock_Dispose; }
        }

        public object Lock_Clients
        {
            get { return this.lock_Clients; }
        }

        public object Lock_Trans
        {
            get { return this.lock_Trans; }
        }

        public string ConfigFile
        {
            get { return this.configFile; }
            protected set { this.configFile = value; }
        }     

        public static string CurrentDirectory
        {
            get
            {
                string applicationFullName = new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath;
                try
                {
                    // This call only validates the path. An invalid path throws ArgumentException,
                    // and the AppDomain base directory is used instead.
                    Path.GetFullPath(applicationFullName);
                    return Path.GetDirectoryName(applicationFullName);
                }
                catch (ArgumentException)
                {
                    return AppDomain.CurrentDomain.BaseDirectory;
                }
            }
        }

        protected XmlNode ReadSingleNodeFromConfig(string xPath)
        {
            // The file is re-read on every call, so edits to the config take effect on the next
            // request. A missing file returns null rather than throwing.
            string configPath = Path.Combine(CurrentDirectory, this.configFile);
            if (!File.Exists(configPath))
            {
                return null;
            }

            XmlDocument doc = new XmlDocument();
            var settings = new XmlReaderSettings() { IgnoreComments = true };
            XmlReader reader = XmlReader.Create(configPath, settings);
            doc.Load(reader);
            reader.Close();
            XmlNode node = doc.SelectSingleNode(xPath);
            return node;
        }

        protected XmlNodeList ReadNodesFromConfig(string xPath)
        {
            string configPath = Path.Combine(CurrentDirectory, this.configFile);
            if (!File.Exists(configPath))
            {
                return null;
            }

            XmlDocument doc = new XmlDocument();
            var settings = new XmlReaderSettings() { IgnoreComments = true };
            XmlReader reader = XmlReader.Create(configPath, settings);
            doc.Load(reader);
            reader.Close();
            XmlNodeList nodes = doc.SelectNodes(xPath);
            return nodes;
        }
        
        public bool IsStarted
        {
            get { return this.isStarted; }
        }

        public int ReadPageSize
        {
            get { return readPageSize; }
        }

        public abstract void OnStart();

        protected abstract void OnStop();

        private bool isDisposing;

        private bool isStarted;

        public bool IsDisposing
        {
            get { return this.isDisposing; }
        }

        public void Start()
        {
            if (this.isStarted || this.IsDisposing)
                return;

            // Double-checked: the unlocked test skips locking when already started, and the repeat
            // under each lock stops two callers from both running OnStart. Holding Lock_Dispose
            // keeps Dispose from setting its flag partway through a start.
            lock (this)
            {
                if (this.isStarted || this.IsDisposing)
                    return;

                lock (this.Lock_Dispose)
                {
                    if (this.isStarted || this.IsDisposing)
                        return;

                    OnStart();
                    // Set only after OnStart returns, so if OnStart throws the instance stays
                    // unstarted and Start can be called again.
                    this.isStarted = true;
                }
            }
        }

        public void Stop()
        {
            if (this.isStarted)
            {

                lock (this)
                {
                    if (this.IsStarted)
                    {
                        // Taking Lock_Trans makes Stop wait until any command holding that lock
                        // has finished its reply before OnStop closes the connection or listener.
                        lock (this.Lock_Trans)
                        {
                            if (this.IsStarted)
                            {
                                OnStop();
                            }
                            this.isStarted = false;
                        }
                    }
                }
            }
        }

        public void Dispose()
        {
            if (!this.isDisposing)
            {
                lock (this.Lock_Dispose)
                {
                    if (!this.isDisposing)
                    {
                        // Set before Stop, so loops and callbacks that poll IsDisposing quit and
                        // no later Start call can succeed.
                        this.isDisposing = true;
                    }
                    Stop();
                }
            }
        }
    }
}
