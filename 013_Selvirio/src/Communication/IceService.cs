/*
 * Hosts the ByteServicePortal resolved from the global container as an Ice object on a TCP
 * endpoint. Listen creates a communicator with fixed thread-pool and message-size settings and
 * opens an adapter on "tcp -h address -p port". It then registers the portal under an identity
 * equal to the adapter name and activates the adapter. Close destroys the adapter first, then the
 * communicator. Both methods check isStarted, so a repeated Listen or Close does nothing.
 */
using Ice;
using Microsoft.Practices.Unity;
using Selvirio.Common;

namespace Selvirio.Communication
{
    public class IceService
    {

        public string AdapterName { get;private set; }
        public string Address { get;private set; }
        public int Port { get;private set; }
        public string EndPoint { get; private set; }

        private Communicator _communicator;

        private Communicator CreateCommunicator()
        {
            Ice.Properties props = Ice.Util.createProperties();
            // The server and client thread pools each start with one thread and may grow to 20.
            props.setProperty("Ice.ThreadPool.Server.Size", "1");
            props.setProperty("Ice.ThreadPool.Server.SizeMax", "20");
            props.setProperty("Ice.ThreadPool.Client.Size", "1");
            props.setProperty("Ice.ThreadPool.Client.SizeMax", "20");
            props.setProperty("Ice.ThreadPool.Server.ThreadIdleTime", "0");
            props.setProperty("Ice.ThreadPool.Client.ThreadIdleTime", "0");
            // Ice.MessageSizeMax is given in kilobytes, so 512000 allows messages of about 500 MB.
            props.setProperty("Ice.MessageSizeMax", "512000");
            var ret = Ice.Util.initialize(new InitializationData()
            {
                properties = props
            });
            return ret;
        }

        protected ByteServicePortal ServicePortal
        {
            get
            {
                // Resolved again on each access; Listen reads it once, when it registers the
                // object.
                return Global.Instance.Container.Resolve<ByteServicePortal>();
            }
        }

        public IceService(string adapterName,  string address, int port)
        {
            this.AdapterName = adapterName;
            this.Address = address;
            this.Port = port;
            this.EndPoint = string.Format("tcp -h {0} -p {1}", address, port);
        }

        bool isStarted = false;
        ObjectAdapter _objectAdapter;

        public void Listen()
        {
            if (isStarted)
                return;
            _communicator = CreateCommunicator();
            _objectAdapter = _communicator.createObjectAdapterWithEndpoints(AdapterName, EndPoint);
            _objectAdapter.add(this.ServicePortal, Ice.Util.stringToIdentity(AdapterName));
            _objectAdapter.activate();
            isStarted = true;
        }

        public void Close()
        {
            if (!isStarted)
                return;

            try 
            {
            _objectAdapter.destroy();            
            }
            finally
            {
                // The flag is reset even when destroy throws, so a later Listen can run again.
                isStarted = false;
            }

            try
            {                
                _communicator.destroy();
            }
            finally
            {
                isStarted = false;
            }
        }

    }
}
