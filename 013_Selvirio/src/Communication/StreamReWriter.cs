/*
 * Reads and writes primitive values on one stream. Numbers use BitConverter, with fixed widths in
 * the machine's byte order, so both ends must agree on that order. Strings and byte arrays are
 * prefixed with an Int32 byte count. A count of 0 reads back as null, so null and empty values are
 * indistinguishable after a round trip. Read fills the whole requested range or throws
 * EndOfStreamException, so every typed read either returns a complete value or fails.
 */
using System;
using System.IO;
using System.Text;

namespace Selvirio.Communication
{
    public class StreamReWriter
    {
        private readonly Stream stream;

        public StreamReWriter(Stream stream)
        {
            this.stream = stream;
        }

        /// <summary>
        /// 流
        /// </summary>
        public Stream Stream { get { return this.stream; } }

        #region Read

        /// <summary>
        /// 读取字节流
        /// </summary>
        /// <param name="buffer">A byte array that is the storage location for the received data.</param>
        /// <param name="offset">
        ///		 The location in buffer to store the received data
        /// </param>
        /// <param name="count">The number of bytes to read</param>
        public void Read(byte[] buffer, int offset, int count)
        {
            // Stream.Read may return fewer bytes than asked; for example, with count 8 a first
            // read of 5 is followed by a read of 3 at offset + 5.
            for (int binded = 0; binded < count; )
            {
                int read = this.Stream.Read(buffer, binded + offset, count - binded);
                // A return of 0 means the stream ended before the requested bytes arrived.
                if (read <= 0)
                    throw new EndOfStreamException();
                binded += read;
            }
        }

        /// <summary>
        /// 将流中某个区域的字节写入当前流
        /// </summary>
        public void Write(byte[] buffer, int offset, int count)
        {
            this.Stream.Write(buffer, offset, count);
        }

        /// <summary>
        /// 读取布尔值
        /// </summary>
        public bool ReadBoolean()
        {
            byte[] data = new byte[1];
            this.Read(data, 0, data.Length);
            // Any nonzero byte reads as true.
            return BitConverter.ToBoolean(data, 0);
        }

        /// <summary>
        /// 读取字节
        /// </summary>
        public byte ReadByte()
        {
            byte[] data = new byte[1];
            this.Read(data, 0, data.Length);
            return data[0];
        }

        /// <summary>
        /// 读取整数
        /// </summary>
        public int ReadInt32()
        {
            byte[] data = new byte[4];
            this.Read(data, 0, data.Length);
            // Four bytes in the machine's byte order, matching WriteInt32 on a machine with the
            // same order.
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

        /// <summary>
        /// 从当前流中读取一个指定编码的字符串
        /// </summary>
        public string ReadString(Encoding encoding)
        {
            // A zero length returns null, so an empty string written by WriteString reads back as
            // null; a negative length makes the array allocation throw.
            int length = this.ReadInt32();
            if (length == 0)
                return null;
            byte[] data = new byte[length];
            this.Read(data, 0, length);
            return encoding.GetString(data);
        }

        public string ReadString()
        {
            return this.ReadString(Encoding.UTF8);
        }

        /// <summary>
        /// 从当前流中读取字节
        /// </summary>
        public byte[] ReadBytes()
        {
            // As with strings, a length of 0 returns null rather than an empty array.
            int length = this.ReadInt32();
            if (length == 0)
                return null;
            byte[] data = new byte[length];
            this.Read(data, 0, length);
            return data;
        }
        #endregion

        #region Write
        /// <summary>
        /// 将布尔值写入当前流
        /// </summary>
        public void WriteBoolean(bool value)
        {
            // BitConverter writes a bool as a single byte, 1 or 0.
            byte[] data = BitConverter.GetBytes(value);
            this.Write(data, 0, data.Length);
        }

        /// <summary>
        /// 将字节写入当前流
        /// </summary>
        public void WriteByte(byte value)
        {
            // Writes the raw byte with no length prefix.
            this.Stream.WriteByte(value);
        }

        /// <summary>
        /// 将整数写入当前流
        /// </summary>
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

        /// <summary>
        /// 以指定编码将指定字符串写入流
        /// </summary>
        public void WriteString(string value, Encoding encoding)
        {
            // Null is written as length 0, the same encoding as an empty string.
            if (value == null)
            {
                this.WriteInt32(0);
            }
            else
            {
                // The prefix is the byte count in the chosen encoding, not the character count;
                // "ab" in UTF-8 takes 4 bytes of length plus 2 bytes of data.
                byte[] data = encoding.GetBytes(value);
                this.WriteInt32(data.Length);
                this.Write(data, 0, data.Length);
            }
        }

        public void WriteString(string value)
        {
            this.WriteString(value, Encoding.UTF8);
        }

        public void WriteBytes(byte[] value)
        {
            this.WriteBytes(value, false);
        }

        /// <summary>
        /// </summary>
        /// <param name="value">The data.</param>
        /// <param name="isPart">是否部分，如果是部分，将不会写入长度</param>
        public void WriteBytes(byte[] value, bool isPart)
        {
            // Without isPart, a length prefix is written (0 for null); with isPart, only the raw
            // bytes are written, so the reader must know the count from elsewhere.
            if (!isPart)
            {
                if (value == null)
                {
                    this.WriteInt32(0);
                    return;
                }

                this.WriteInt32(value.Length);
            }
            else if (value == null || value.Length == 0)
            {
                return;
            }

            // For a non-part empty array this writes nothing after the zero length, so it reads
            // back as null.
            this.Write(value, 0, value.Length);
        }
        #endregion
    }
}
