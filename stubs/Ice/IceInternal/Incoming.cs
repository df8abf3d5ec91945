// Part of the ZeroC Ice stand-in: one incoming request as a servant's dispatch__ sees it (its
// in-parameters to read, its reply parameters to write), and the wire constants.
using Ice;

namespace IceInternal
{
    public sealed class Incoming
    {
        private readonly CommunicatorI instance;
        private readonly BasicStream is_;
        private BasicStream os;

        internal Incoming(CommunicatorI instance, byte[] inParams)
        {
            this.instance = instance;
            is_ = new BasicStream(instance, inParams);
        }

        public BasicStream startReadParams()
        {
            return is_;
        }

        public void endReadParams()
        {
            is_.checkConsumed();
        }

        public void readEmptyParams()
        {
            is_.checkConsumed();
        }

        public BasicStream startWriteParams(FormatType format)
        {
            os = new BasicStream(instance);
            return os;
        }

        public void endWriteParams()
        {
        }

        public void writeEmptyParams()
        {
            os = new BasicStream(instance);
        }

        internal byte[] outParams()
        {
            return os == null ? new byte[0] : os.finished();
        }
    }

    /// <summary>
    /// Frames: int32 body size, byte message type, body (little-endian).
    /// Request body: int32 request id (0: oneway, no reply), identity, facet, operation, context
    /// (int32 count, key/value strings), parameters (byte sequence).
    /// Reply body: int32 request id, byte status, then the parameters (ok), the type id and message
    /// (user exception), identity/facet/operation (object, facet or operation not found) or the
    /// failure's text (unknown exceptions).
    /// </summary>
    internal static class Protocol
    {
        public const int headerSize = 5;
        public const byte requestMsg = 0;
        public const byte replyMsg = 1;

        public const byte replyOK = 0;
        public const byte replyUserException = 1;
        public const byte replyObjectNotExist = 2;
        public const byte replyFacetNotExist = 3;
        public const byte replyOperationNotExist = 4;
        public const byte replyUnknownLocalException = 5;
        public const byte replyUnknownUserException = 6;
        public const byte replyUnknownException = 7;
    }
}
