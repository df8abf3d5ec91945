/*
 * Decodes byte requests that arrive through Ice, hands them to the container's IServicePortal and,
 * for two-way calls, encodes the Response that comes back. Each request starts with one flag byte
 * followed by a payload read with ReadBytes. A flag of 1 selects the GZip formatter and any other
 * value selects the plain one. The reply is encoded with the same formatter the request used.
 */
using System.IO;
using Ice;
using Selvirio.Formatter;
using Microsoft.Practices.Unity;
using log4net;

namespace Selvirio.Communication
{
    public class ByteServicePortalObject : ByteServicePortalDisp_
    {
        readonly IUnityContainer container;
        private readonly IFormatter formatter=new Formatter.Formatter();
        private readonly IFormatter gzipFormatter = new GZipFormatter() ;
        ILog _log = LogManager.GetLogger(typeof(ByteServicePortalObject));

        public ByteServicePortalObject(IUnityContainer container)
        {
            this.container = container;
        }

        public override byte[] Invoke(byte[] request, Current current__)
        {
            using (MemoryStream ms = new MemoryStream(request))
            {
                StreamReWriter reader = new StreamReWriter(ms);
                var isGZip = reader.ReadByte() == 1;
                var bytes = reader.ReadBytes();                
                // The cast assumes the payload decodes to a Request; any other decoded type throws
                // InvalidCastException here.
                var req = (Request) (isGZip?gzipFormatter.ToObject(bytes):formatter.ToObject(bytes));
                // The portal is resolved on every call, so the container's registration decides
                // whether calls share one instance.
                var invoker = container.Resolve<IServicePortal>();
                Response response = invoker.Invoke(req);
                return isGZip?gzipFormatter.ToBytes(response):formatter.ToBytes(response);
            }
        }

        public override void InvokeOneway(byte[] request, Current current__)
        {
            using(MemoryStream ms = new MemoryStream(request))
            {
                StreamReWriter reader = new StreamReWriter(ms);
                var isGZip = reader.ReadByte() == 1;
                var bytes = reader.ReadBytes();
                var req = (Request) (isGZip ? gzipFormatter.ToObject(bytes) : formatter.ToObject(bytes));
                var invoker = container.Resolve<IServicePortal>();
                // The Response is dropped and nothing goes back to the caller.
                invoker.Invoke(req);
            }         
        }
    };
}
