/*
 * Wraps a stream with helpers for the binary format both ends of the update protocol use: numbers
 * as BitConverter bytes, and strings and byte arrays as an Int32 length followed by the data.
 * Reads go through Read, which loops until the requested count arrives, because a network read may
 * return fewer bytes than asked. Writes go straight to the stream. Both ends must call matching
 * methods in the same order, since nothing in the data marks field types.
 */
using System;
using System.IO;
using System.Text;

namespace Selvirio.AutoUpdate
{
    /// <summary>
    /// 以指定的编码读取或写入入流的字符串
    /// </summary>
    public class StreamReWriter
    {
        private readonly Stream stream;

        public StreamReWriter(Stream stream)
        {
            // This class never disposes the wrapped stream, so the caller keeps ownership of it.
            this.stream = stream;
        }

        public Stream Stream
        {
            get { return this.stream; }
        }

        public void Read(byte[] buffer, int offset, int count)
        {
            // Keeps reading into the rest of the buffer until count bytes arrive. For example, a
            // 4-byte Int32 that arrives as 1 and then 3 bytes takes two passes.
            for (int readLength = 0; readLength < count; )
            {
                int realReadSize = this.Stream.Read(buffer, readLength + offset, count - readLength);
                // A read of 0 means the stream ended before the value was complete, so the method
                // throws rather than return partial data.
                if (realReadSize <= 0)
                {
                    throw new EndOfStreamException();
                }
                readLength += realReadSize;
            }
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            this.Stream.Write(buffer, offset, count);
        }

        public bool ReadBoolean()
        {
            byte[] data = new byte[1];
            this.Read(data, 0, data.Length);

            // BitConverter writes a bool as one byte, so exactly one is read, and any nonzero byte
            // reads as true.
            return BitConverter.ToBoolean(data, 0);
        }

        public byte ReadByte()
        {
            byte[] data = new byte[1];
            this.Read(data, 0, data.Length);

            return data[0];
        }

        public int ReadInt32()
        {
            byte[] data = new byte[4];
            this.Read(data, 0, data.Length);

            // BitConverter uses the machine's byte order (BitConverter.IsLittleEndian), so both
            // ends must share it for values to match.
            return BitConverter.ToInt32(data, 0);
        }

        public short ReadInt16()
        {
            byte[] data = new byte[2];
            this.Read(data, 0, data.Length);

            return BitConverter.ToInt16(data, 0);
        }

        public long ReadInt64()
        {
            byte[] data = new byte[8];
            this.Read(data, 0, data.Length);

            return BitConverter.ToInt64(data, 0);
        }

        public uint ReadUInt32()
        {
            byte[] data = new byte[4];
            this.Read(data, 0, data.Length);

            return BitConverter.ToUInt32(data, 0);
        }

        public ushort ReadUInt16()
        {
            byte[] data = new byte[2];
            this.Read(data, 0, data.Length);

            return BitConverter.ToUInt16(data, 0);
        }

        public ulong ReadUInt64()
        {
            byte[] data = new byte[8];
            this.Read(data, 0, data.Length);

            return BitConverter.ToUInt64(data, 0);
        }

        public float ReadSingle()
        {
            byte[] data = new byte[4];
            this.Read(data, 0, data.Length);

            return BitConverter.ToSingle(data, 0);
        }

        public double ReadDouble()
        {
            byte[] data = new byte[8];
            this.Read(data, 0, data.Length);

            return BitConverter.ToDouble(data, 0);
        }

        public string ReadString(Encoding encoding)
        {
            int dataLength = this.ReadInt32();
            // Length 0 comes back as null, so an empty string written by WriteString is also read
            // back as null.
            if (dataLength == 0)
            {
                return null;
            }
            byte[] data = new byte[dataLength];
            this.Read(data, 0, dataLength);

            // The encoding must match the writer's: FileSignature uses ASCII, and the other
            // strings use the UTF8 default.
            return encoding.GetString(data);
        }

        public string ReadString()
        {
            return this.ReadString(Encoding.UTF8);
        }

        public byte[] ReadBytes()
        {
            int dataLength = this.ReadInt32();

            // As with strings, zero length and null look the same on the wire.
            if (dataLength == 0)
            {
                return null;
            }

            byte[] data = new byte[dataLength];
            this.Read(data, 0, dataLength);
            return data;
        }

        public void WriteBoolean(bool value)
        {
            byte[] data = BitConverter.GetBytes(value);
            this.Write(data, 0, data.Length);
        }

        public void WriteByte(byte value)
        {
            // A single byte with no length prefix, used for command codes and the update type.
            this.Stream.WriteByte(value);
        }

        public void WriteInt32(int value)
        {
            byte[] data = BitConverter.GetBytes(value);
            this.Write(data, 0, data.Length);
        }

        public void WriteInt16(short value)
        {
            byte[] data = BitConverter.GetBytes(value);
            this.Write(data, 0, data.Length);
        }

        public void WriteInt64(long value)
        {
            byte[] data = BitConverter.GetBytes(value);
            this.Write(data, 0, data.Length);
        }

        public void WriteUInt32(uint value)
        {
            byte[] data = BitConverter.GetBytes(value);
            this.Write(data, 0, data.Length);
        }

        public void WriteUInt16(ushort value)
        {
            byte[] data = BitConverter.GetBytes(value);
            this.Write(data, 0, data.Length);
        }

        public void WriteUInt64(ulong value)
        {
            byte[] data = BitConverter.GetBytes(value);
            this.Write(data, 0, data.Length);
        }

        public void WriteSingle(float value)
        {
            byte[] data = BitConverter.GetBytes(value);
            this.Write(data, 0, data.Length);
        }

        public void WriteDouble(double value)
        {
            byte[] data = BitConverter.GetBytes(value);
            this.Write(data, 0, data.Length);
        }

        public void WriteString(string value, Encoding encoding)
        {
            if (value == null)
            {
                this.WriteInt32(0); //没有数据
                return;
            }

            // The prefix is the encoded byte count, not the character count; for example, "é" in
            // UTF8 is 2 bytes.
            byte[] data = encoding.GetBytes(value);

            this.WriteInt32(data.Length);
            this.Write(data, 0, data.Length);
        }

        public void WriteString(string value)
        {
            this.WriteString(value, Encoding.UTF8);
        }

        public void WriteBytes(byte[] value)
        {
            this.WriteBytes(value,false);
        }

        /// <summary>
        /// With isPart false, a length prefix is written to match ReadBytes. With isPart true, only
        /// the raw bytes go out, so the reader must learn the length elsewhere, and null or empty
        /// input writes nothing.
        /// </summary>
        public void WriteBytes(byte[] value, bool isPart)
        {
            if (!isPart)
            {
                if (value == null)
                {
                    this.WriteInt32(0);
                    return;
                }
                this.WriteInt32(value.Length);                
            }
            else
            {
                if (value == null || value.Length <= 0)
                {
                    return;
                }
                
            }
            this.Write(value, 0, value.Length);
        }
    }
}
