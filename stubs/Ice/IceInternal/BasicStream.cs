// Part of the ZeroC Ice stand-in: the buffer operation parameters are written to and read from
// (little-endian; sizes and strings length-prefixed; strings in UTF-8; a null sequence or string
// travels as an empty one).
using System.IO;
using System.Text;
using Ice;

namespace IceInternal
{
    public class BasicStream
    {
        private readonly CommunicatorI instance;
        private readonly MemoryStream buffer;
        private readonly BinaryWriter writer;
        private readonly BinaryReader reader;

        internal BasicStream(CommunicatorI instance)
        {
            this.instance = instance;
            buffer = new MemoryStream();
            writer = new BinaryWriter(buffer, Encoding.UTF8);
        }

        internal BasicStream(CommunicatorI instance, byte[] data)
        {
            this.instance = instance;
            buffer = new MemoryStream(data ?? new byte[0], false);
            reader = new BinaryReader(buffer, Encoding.UTF8);
        }

        internal byte[] finished()
        {
            writer.Flush();
            return buffer.ToArray();
        }

        internal void checkConsumed()
        {
            if (buffer.Position != buffer.Length)
                throw new MarshalException((buffer.Length - buffer.Position) + " bytes left unread in the parameters");
        }

        private void need(long count)
        {
            if (count < 0 || buffer.Length - buffer.Position < count)
                throw new MarshalException("unmarshal out of bounds");
        }

        internal void writeByte(byte v)
        {
            writer.Write(v);
        }

        internal byte readByte()
        {
            need(1);
            return reader.ReadByte();
        }

        internal void writeBool(bool v)
        {
            writer.Write(v);
        }

        internal bool readBool()
        {
            need(1);
            return reader.ReadBoolean();
        }

        internal void writeInt(int v)
        {
            writer.Write(v);
        }

        internal int readInt()
        {
            need(4);
            return reader.ReadInt32();
        }

        /// <summary>
        /// In this stub, sizes travel as a four-byte int, unlike the Ice encoding, which writes a
        /// size below 255 as a single byte and only larger sizes as 255 followed by an int.
        /// </summary>
        private int readSize(int elementSize)
        {
            var size = readInt();
            need((long)size * elementSize);
            return size;
        }

        public void writeString(string v)
        {
            var bytes = Encoding.UTF8.GetBytes(v ?? "");
            writer.Write(bytes.Length);
            writer.Write(bytes);
        }

        public string readString()
        {
            var size = readSize(1);
            return Encoding.UTF8.GetString(reader.ReadBytes(size));
        }

        public void writeByteSeq(byte[] v)
        {
            if (v == null)
            {
                writer.Write(0);
                return;
            }
            writer.Write(v.Length);
            writer.Write(v);
        }

        public byte[] readByteSeq()
        {
            var size = readSize(1);
            return reader.ReadBytes(size);
        }

        public void writeStringSeq(string[] v)
        {
            if (v == null)
            {
                writer.Write(0);
                return;
            }
            writer.Write(v.Length);
            foreach (var s in v)
                writeString(s);
        }

        public string[] readStringSeq()
        {
            var size = readSize(4);
            var v = new string[size];
            for (var i = 0; i < size; i++)
                v[i] = readString();
            return v;
        }

        /// <summary>A null proxy is an empty identity; a proxy bound to one connection has no
        /// address another process could use and cannot be written.</summary>
        public void writeProxy(ObjectPrx v)
        {
            if (v == null)
            {
                Identity.write__(this, null);
                return;
            }
            var r = ((ObjectPrxHelperBase)v).reference__();
            if (r.fixedConnection != null)
                throw new MarshalException("a proxy bound to a connection cannot be marshaled");
            // This proxy layout is the stub's own: a facet string, a twoway flag, and a host and
            // port for each endpoint. Ice's encoding instead writes the facet as a sequence, a
            // mode byte, a secure flag and a typed encapsulation for each endpoint.
            Identity.write__(this, r.identity);
            writeString(r.facet);
            writeBool(r.twoway);
            writeInt(r.endpoints.Length);
            foreach (var e in r.endpoints)
            {
                writeString(e.host);
                writeInt(e.port);
            }
        }

        public ObjectPrx readProxy()
        {
            var identity = Identity.read__(this);
            if (identity.name.Length == 0)
                return null;
            var facet = readString();
            var twoway = readBool();
            var endpoints = new Endpoint[readSize(8)];
            for (var i = 0; i < endpoints.Length; i++)
            {
                var host = readString();
                endpoints[i] = new Endpoint(host.Length == 0 ? null : host, readInt());
            }
            var proxy = new ObjectPrxHelperBase();
            proxy.setup__(new Reference(instance, identity, facet, twoway, null, endpoints, null));
            return proxy;
        }
    }
}
