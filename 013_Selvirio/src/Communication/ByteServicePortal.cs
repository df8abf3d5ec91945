namespace Selvirio.Communication
{
    using System.Collections.Generic;
    using System.CodeDom.Compiler;

    // Slice: module Selvirio { module Communication {
    //     sequence<byte> Bytes; sequence<string> Strings;
    //     interface ByteServicePortal { Bytes Invoke(Bytes request); void InvokeOneway(Bytes request); };
    // }; };

    [GeneratedCodeAttribute("slice2cs", "3.6.1")]
    public interface ByteServicePortal : Ice.Object, ByteServicePortalOperations_, ByteServicePortalOperationsNC_
    {
    }

    [GeneratedCodeAttribute("slice2cs", "3.6.1")]
    public interface ByteServicePortalPrx : Ice.ObjectPrx
    {
        byte[] Invoke(byte[] request);

        byte[] Invoke(byte[] request, Dictionary<string, string> context__);

        void InvokeOneway(byte[] request);

        void InvokeOneway(byte[] request, Dictionary<string, string> context__);
    }

    [GeneratedCodeAttribute("slice2cs", "3.6.1")]
    public interface ByteServicePortalOperations_
    {
        byte[] Invoke(byte[] request, Ice.Current current__);

        void InvokeOneway(byte[] request, Ice.Current current__);
    }

    [GeneratedCodeAttribute("slice2cs", "3.6.1")]
    public interface ByteServicePortalOperationsNC_
    {
        byte[] Invoke(byte[] request);

        void InvokeOneway(byte[] request);
    }

    /// <summary>
    /// Servant base: the operations without a Current call the ones with a null Current, and
    /// dispatch__ decodes an incoming request into a call of the servant's operation.
    /// </summary>
    [GeneratedCodeAttribute("slice2cs", "3.6.1")]
    public abstract class ByteServicePortalDisp_ : Ice.ObjectImpl, ByteServicePortal
    {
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
            "::Selvirio::Communication::ByteServicePortal"
        };

        public override bool ice_isA(string s, Ice.Current current__)
        {
            return System.Array.IndexOf(ids__, s) >= 0;
        }

        public static void Invoke___(ByteServicePortal obj__, IceInternal.Incoming inS__, Ice.Current current__)
        {
            IceInternal.BasicStream is__ = inS__.startReadParams();
            byte[] request = BytesHelper.read(is__);
            inS__.endReadParams();
            byte[] ret__ = obj__.Invoke(request, current__);
            IceInternal.BasicStream os__ = inS__.startWriteParams(Ice.FormatType.DefaultFormat);
            BytesHelper.write(os__, ret__);
            inS__.endWriteParams();
        }

        public static void InvokeOneway___(ByteServicePortal obj__, IceInternal.Incoming inS__, Ice.Current current__)
        {
            IceInternal.BasicStream is__ = inS__.startReadParams();
            byte[] request = BytesHelper.read(is__);
            inS__.endReadParams();
            obj__.InvokeOneway(request, current__);
            inS__.writeEmptyParams();
        }

        public override void dispatch__(IceInternal.Incoming inS__, Ice.Current current__)
        {
            switch(current__.operation)
            {
                case "Invoke":
                    Invoke___(this, inS__, current__);
                    return;
                case "InvokeOneway":
                    InvokeOneway___(this, inS__, current__);
                    return;
            }
            base.dispatch__(inS__, current__);
        }
    }
}
