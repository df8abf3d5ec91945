namespace Selvirio.Communication
{
    using System.Collections.Generic;
    using System.CodeDom.Compiler;

    // Slice: interface ByteServiceCenter extends ByteServicePortal {
    //     void Cast(Bytes request); void CastFor(Strings clients, Bytes request);
    //     Bytes Forward(string client, Bytes request); void ForwardOneway(string client, Bytes request);
    //     void Register(string clientId, Ice::Identity ident); void Unregister(string clientId, Ice::Identity ident);
    // };

    [GeneratedCodeAttribute("slice2cs", "3.6.1")]
    public interface ByteServiceCenter : Ice.Object, ByteServiceCenterOperations_, ByteServiceCenterOperationsNC_, ByteServicePortal
    {
    }

    [GeneratedCodeAttribute("slice2cs", "3.6.1")]
    public interface ByteServiceCenterPrx : ByteServicePortalPrx
    {
        void Cast(byte[] request);

        void Cast(byte[] request, Dictionary<string, string> context__);

        void CastFor(string[] clients, byte[] request);

        void CastFor(string[] clients, byte[] request, Dictionary<string, string> context__);

        byte[] Forward(string client, byte[] request);

        byte[] Forward(string client, byte[] request, Dictionary<string, string> context__);

        void ForwardOneway(string client, byte[] request);

        void ForwardOneway(string client, byte[] request, Dictionary<string, string> context__);

        void Register(string clientId, Ice.Identity ident);

        void Register(string clientId, Ice.Identity ident, Dictionary<string, string> context__);

        void Unregister(string clientId, Ice.Identity ident);

        void Unregister(string clientId, Ice.Identity ident, Dictionary<string, string> context__);
    }

    [GeneratedCodeAttribute("slice2cs", "3.6.1")]
    public interface ByteServiceCenterOperations_ : ByteServicePortalOperations_
    {
        void Cast(byte[] request, Ice.Current current__);

        void CastFor(string[] clients, byte[] request, Ice.Current current__);

        byte[] Forward(string client, byte[] request, Ice.Current current__);

        void ForwardOneway(string client, byte[] request, Ice.Current current__);

        void Register(string clientId, Ice.Identity ident, Ice.Current current__);

        void Unregister(string clientId, Ice.Identity ident, Ice.Current current__);
    }

    [GeneratedCodeAttribute("slice2cs", "3.6.1")]
    public interface ByteServiceCenterOperationsNC_ : ByteServicePortalOperationsNC_
    {
        void Cast(byte[] request);

        void CastFor(string[] clients, byte[] request);

        byte[] Forward(string client, byte[] request);

        void ForwardOneway(string client, byte[] request);

        void Register(string clientId, Ice.Identity ident);

        void Unregister(string clientId, Ice.Identity ident);
    }

    /// <summary>
    /// Servant base of the service center; the ByteServicePortal operations are decoded by
    /// ByteServicePortalDisp_'s helpers.
    /// </summary>
    [GeneratedCodeAttribute("slice2cs", "3.6.1")]
    public abstract class ByteServiceCenterDisp_ : Ice.ObjectImpl, ByteServiceCenter
    {
        public void Cast(byte[] request)
        {
            Cast(request, null);
        }

        public abstract void Cast(byte[] request, Ice.Current current__);

        public void CastFor(string[] clients, byte[] request)
        {
            CastFor(clients, request, null);
        }

        public abstract void CastFor(string[] clients, byte[] request, Ice.Current current__);

        public byte[] Forward(string client, byte[] request)
        {
            return Forward(client, request, null);
        }

        public abstract byte[] Forward(string client, byte[] request, Ice.Current current__);

        public void ForwardOneway(string client, byte[] request)
        {
            ForwardOneway(client, request, null);
        }

        public abstract void ForwardOneway(string client, byte[] request, Ice.Current current__);

        public void Register(string clientId, Ice.Identity ident)
        {
            Register(clientId, ident, null);
        }

        public abstract void Register(string clientId, Ice.Identity ident, Ice.Current current__);

        public void Unregister(string clientId, Ice.Identity ident)
        {
            Unregister(clientId, ident, null);
        }

        public abstract void Unregister(string clientId, Ice.Identity ident, Ice.Current current__);

        public byte[] Invoke(byte[] request)
        {
            return Invoke(request, null);
        }

        public abstract byte[] Invoke(byte[] request, Ice.Current current__);

        public void InvokeOneway(byte[] request)
        {
            InvokeOneway(request, null);
        }

        public abstract void InvokeOneway(byte[] request, Ice.Current current__);

        public static readonly string[] ids__ =
        {
            "::Ice::Object",
            "::Selvirio::Communication::ByteServiceCenter",
            "::Selvirio::Communication::ByteServicePortal"
        };

        public override bool ice_isA(string s, Ice.Current current__)
        {
            return System.Array.IndexOf(ids__, s) >= 0;
        }

        public static void Cast___(ByteServiceCenter obj__, IceInternal.Incoming inS__, Ice.Current current__)
        {
            IceInternal.BasicStream is__ = inS__.startReadParams();
            byte[] request = BytesHelper.read(is__);
            inS__.endReadParams();
            obj__.Cast(request, current__);
            inS__.writeEmptyParams();
        }

        public static void CastFor___(ByteServiceCenter obj__, IceInternal.Incoming inS__, Ice.Current current__)
        {
            IceInternal.BasicStream is__ = inS__.startReadParams();
            string[] clients = StringsHelper.read(is__);
            byte[] request = BytesHelper.read(is__);
            inS__.endReadParams();
            obj__.CastFor(clients, request, current__);
            inS__.writeEmptyParams();
        }

        public static void Forward___(ByteServiceCenter obj__, IceInternal.Incoming inS__, Ice.Current current__)
        {
            IceInternal.BasicStream is__ = inS__.startReadParams();
            string client = is__.readString();
            byte[] request = BytesHelper.read(is__);
            inS__.endReadParams();
            byte[] ret__ = obj__.Forward(client, request, current__);
            IceInternal.BasicStream os__ = inS__.startWriteParams(Ice.FormatType.DefaultFormat);
            BytesHelper.write(os__, ret__);
            inS__.endWriteParams();
        }

        public static void ForwardOneway___(ByteServiceCenter obj__, IceInternal.Incoming inS__, Ice.Current current__)
        {
            IceInternal.BasicStream is__ = inS__.startReadParams();
            string client = is__.readString();
            byte[] request = BytesHelper.read(is__);
            inS__.endReadParams();
            obj__.ForwardOneway(client, request, current__);
            inS__.writeEmptyParams();
        }

        public static void Register___(ByteServiceCenter obj__, IceInternal.Incoming inS__, Ice.Current current__)
        {
            IceInternal.BasicStream is__ = inS__.startReadParams();
            string clientId = is__.readString();
            Ice.Identity ident = Ice.Identity.read__(is__);
            inS__.endReadParams();
            obj__.Register(clientId, ident, current__);
            inS__.writeEmptyParams();
        }

        public static void Unregister___(ByteServiceCenter obj__, IceInternal.Incoming inS__, Ice.Current current__)
        {
            IceInternal.BasicStream is__ = inS__.startReadParams();
            string clientId = is__.readString();
            Ice.Identity ident = Ice.Identity.read__(is__);
            inS__.endReadParams();
            obj__.Unregister(clientId, ident, current__);
            inS__.writeEmptyParams();
        }

        public override void dispatch__(IceInternal.Incoming inS__, Ice.Current current__)
        {
            switch(current__.operation)
            {
                case "Cast":
                    Cast___(this, inS__, current__);
                    return;
                case "CastFor":
                    CastFor___(this, inS__, current__);
                    return;
                case "Forward":
                    Forward___(this, inS__, current__);
                    return;
                case "ForwardOneway":
                    ForwardOneway___(this, inS__, current__);
                    return;
                case "Register":
                    Register___(this, inS__, current__);
                    return;
                case "Unregister":
                    Unregister___(this, inS__, current__);
                    return;
                case "Invoke":
                    ByteServicePortalDisp_.Invoke___(this, inS__, current__);
                    return;
                case "InvokeOneway":
                    ByteServicePortalDisp_.InvokeOneway___(this, inS__, current__);
                    return;
            }
            base.dispatch__(inS__, current__);
        }
    }
}
