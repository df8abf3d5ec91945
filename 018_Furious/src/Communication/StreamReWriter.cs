/*
 * Reads and writes primitive values, strings and byte arrays over a Stream, using BitConverter so
 * numbers travel in the running machine's byte order. Strings and arrays are framed as an Int32
 * byte count followed by the bytes; a count of 0 stands for null, so an empty string or empty
 * array is read back as null. Every read blocks until the requested bytes have arrived or the
 * stream ends. The class does no buffering or locking of its own, so concurrent writers must
 * synchronize, as SocketService does.
 */
using System;
using System.IO;
using System.Text;

namespace Furious.Communication
{
    /// <summary>
    /// 流读写工具
    /// </summary>
    public class StreamReWriter
    {
        /// <summary>
        /// This class never closes or disposes the wrapped stream.
        /// </summary>
        private readonly Stream stream;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="stream"></param>
        public StreamReWriter(Stream stream)
        {
            this.stream = stream;
        }

        public Stream Stream
        {
            get { return stream; }
        }

        #region 读

        /// <summary>
        /// 读数据到缓冲区
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="count"></param>
        public void Read(byte[] buffer, int offset, int count)
        {
            // Stream.Read may return fewer bytes than asked, so this loops until count bytes are
            // in place. Example: for count 10, a first read of 4 leaves the next call asking for 6
            // bytes at offset + 4.
            for (int tl = 0; tl < count; )
            {
                int read = Stream.Read(buffer, tl + offset, count - tl);
                // A return of 0 means the stream has ended; this exception is how a closed
                // connection reaches callers of every Read method.
                if (read <= 0)
                {
                    throw new EndOfStreamException();
                }
                tl += read;
            }
        }

        /// <summary>
        /// 向数据到缓冲区
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="count"></param>
        public void Write(byte[] buffer, int offset, int count)
        {
            // Passes straight through, with no length prefix.
            Stream.Write(buffer, offset, count);
        }

        /// <summary>
        /// 读Bool类型
        /// </summary>
        /// <returns></returns>
        public bool ReadBoolean()
        {
            byte[] temp = new byte[1];
            Read(temp, 0, temp.Length);
            // BitConverter.ToBoolean treats any non-zero byte as true.
            return BitConverter.ToBoolean(temp, 0);
        }

        /// <summary>
        /// 读byte类型
        /// </summary>
        /// <returns></returns>
        public byte ReadByte()
        {
            byte[] temp = new byte[1];
            Read(temp, 0, temp.Length);
            return temp[0];
        }

        /// <summary>
        /// 读Int32类型
        /// </summary>
        /// <returns></returns>
        public int ReadInt32()
        {
            // The four bytes are decoded in this machine's byte order, which matches what
            // WriteInt32 produces on a platform with the same order.
            byte[] temp = new byte[4];
            Read(temp, 0, temp.Length);
            return BitConverter.ToInt32(temp, 0);
        }

        /// <summary>
        /// 读Int16类型
        /// </summary>
        /// <returns></returns>
        public short ReadInt16()
        {
            byte[] temp = new byte[2];
            Read(temp, 0, temp.Length);
            return BitConverter.ToInt16(temp, 0);
        }

        /// <summary>
        /// 读Int64类型
        /// </summary>
        /// <returns></returns>
        public long ReadInt64()
        {
            byte[] temp = new byte[8];
            Read(temp, 0, temp.Length);
            return BitConverter.ToInt64(temp, 0);
        }

        /// <summary>
        /// 读UInt32类型
        /// </summary>
        /// <returns></returns>
        public uint ReadUInt32()
        {
            byte[] temp = new byte[4];
            Read(temp, 0, temp.Length);
            return BitConverter.ToUInt32(temp, 0);
        }

        /// <summary>
        ///  读UInt16类型
        /// </summary>
        /// <returns></returns>
        public ushort ReadUInt16()
        {
            byte[] temp = new byte[2];
            Read(temp, 0, temp.Length);
            return BitConverter.ToUInt16(temp, 0);
        }

        /// <summary>
        /// 读UInt64类型
        /// </summary>
        /// <returns></returns>
        public ulong ReadUInt64()
        {
            byte[] temp = new byte[8];
            Read(temp, 0, temp.Length);
            return BitConverter.ToUInt64(temp, 0);
        }

        /// <summary>
        /// 读Single类型
        /// </summary>
        /// <returns></returns>
        public float ReadSingle()
        {
            byte[] temp = new byte[4];
            Read(temp, 0, temp.Length);
            return BitConverter.ToSingle(temp, 0);
        }

        /// <summary>
        /// 读Double类型
        /// </summary>
        /// <returns></returns>
        public double ReadDouble()
        {
            byte[] temp = new byte[8];
            Read(temp, 0, temp.Length);
            return BitConverter.ToDouble(temp, 0);
        }

        /// <summary>
        /// 读指定编码的的字符串
        /// </summary>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public string ReadString(Encoding encoding)
        {
            // The count is in bytes, not characters. A count of 0 returns null, and a negative
            // count makes ReadBlock throw InvalidDataException.
            int count = ReadInt32();
            if (count == 0)
            {
                return null;
            }
            byte[] temp = ReadBlock(count);
            return encoding.GetString(temp);
        }

        /// <summary>
        /// 读UTF8编码的字符串
        /// </summary>
        /// <returns></returns>
        public string ReadString()
        {
            return ReadString(Encoding.UTF8);
        }

        /// <summary>
        /// 读byte类型
        /// </summary>
        /// <returns></returns>
        public byte[] ReadBytes()
        {
            // A zero count returns null rather than an empty array, matching WriteBytes, which
            // writes 0 for null.
            int count = ReadInt32();
            if (count == 0)
            {
                return null;
            }
            return ReadBlock(count);
        }

        /// <summary>
        /// Reads exactly count bytes. Up to 81920 it allocates the final array at once. Larger
        /// counts are read in 81920-byte chunks into a MemoryStream, so memory grows only as data
        /// arrives, and a large prefix on a stream that then ends fails with EndOfStreamException
        /// before any full-size allocation. Example: 200000 bytes arrive as 81920, 81920 and 36160.
        /// </summary>
        private byte[] ReadBlock(int count)
        {
            const int chunkSize = 81920;
            if (count < 0)
            {
                throw new InvalidDataException("Invalid length prefix: " + count);
            }
            if (count <= chunkSize)
            {
                byte[] temp = new byte[count];
                Read(temp, 0, count);
                return temp;
            }
            using (MemoryStream ms = new MemoryStream())
            {
                byte[] chunk = new byte[chunkSize];
                int remaining = count;
                while (remaining > 0)
                {
                    int n = Math.Min(remaining, chunk.Length);
                    Read(chunk, 0, n);
                    ms.Write(chunk, 0, n);
                    remaining -= n;
                }
                // ToArray copies the collected bytes into a new array of exactly count bytes.
                return ms.ToArray();
            }
        }

        #endregion

        #region 写

        /// <summary>
        /// 写Bool类型
        /// </summary>
        /// <param name="value"></param>
        public void WriteBoolean(bool value)
        {
            // GetBytes(bool) yields a single byte, 1 for true and 0 for false.
            byte[] buffer = BitConverter.GetBytes(value);
            Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// 写byte类型
        /// </summary>
        /// <param name="value"></param>
        public void WriteByte(byte value)
        {
            // Writes one byte directly, without going through BitConverter.
            Stream.WriteByte(value);
        }

        /// <summary>
        /// 写Int32类型
        /// </summary>
        /// <param name="value"></param>
        public void WriteInt32(Int32 value)
        {
            byte[] buffer = BitConverter.GetBytes(value);
            Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// 写Int16类型
        /// </summary>
        /// <param name="value"></param>
        public void WriteInt16(Int16 value)
        {
            byte[] buffer = BitConverter.GetBytes(value);
            Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// 写Int64类型
        /// </summary>
        /// <param name="value"></param>
        public void WriteInt64(Int64 value)
        {
            byte[] buffer = BitConverter.GetBytes(value);
            Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// 写UInt32类型
        /// </summary>
        /// <param name="value"></param>
        public void WriteUInt32(UInt32 value)
        {
            byte[] buffer = BitConverter.GetBytes(value);
            Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// 写UInt16类型
        /// </summary>
        /// <param name="value"></param>
        public void WriteUInt16(UInt16 value)
        {
            byte[] buffer = BitConverter.GetBytes(value);
            Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// 写UInt64类型
        /// </summary>
        /// <param name="value"></param>
        public void WriteUInt64(UInt64 value)
        {
            byte[] buffer = BitConverter.GetBytes(value);
            Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// 写Single类型
        /// </summary>
        /// <param name="value"></param>
        public void WriteSingle(float value)
        {
            byte[] buffer = BitConverter.GetBytes(value);
            Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// 写Double类型
        /// </summary>
        /// <param name="value"></param>
        public void WriteDouble(double value)
        {
            byte[] buffer = BitConverter.GetBytes(value);
            Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// 写字符串，需指定编码
        /// </summary>
        /// <param name="value"></param>
        /// <param name="encoding">编码</param>
        public void WriteString(string value, Encoding encoding)
        {
            // null is written as a zero count, which ReadString turns back into null; an empty
            // string writes the same zero count.
            if (value == null)
            {
                WriteInt32(0);
                return;
            }
            byte[] buffer = encoding.GetBytes(value);
            // The prefix is the encoded byte count, not the character count: "é" is 2 bytes in
            // UTF-8, so WriteString("é") writes 2 followed by those 2 bytes.
            WriteInt32(buffer.Length);
            Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// 写字符串，采用默认编码UTF8
        /// </summary>
        /// <param name="value"></param>
        public void WriteString(string value)
        {
            WriteString(value, Encoding.UTF8);
        }
        /// <summary>
        /// 写bytes
        /// </summary>
        /// <param name="value"></param>
        public void WriteBytes(byte[] value)
        {
            WriteBytes(value, false);
        }

        /// <summary>
        /// With isPart false, the array is framed like any other byte block, and null and an empty
        /// array both produce a zero count. With isPart true, only the raw bytes are written with
        /// no count, and null or empty writes nothing, so the reader cannot find the end unless the
        /// caller has framed the data itself.
        /// </summary>
        public void WriteBytes(byte[] value, bool isPart)
        {
            if (!isPart)
            {
                if (value == null)
                {
                    WriteInt32(0);
                    return;
                }
                WriteInt32(value.Length);
            }
            else
            {
                if (value == null || value.Length <= 0)
                {
                    return;
                }
            }
            Write(value, 0, value.Length);
        }
        #endregion
    }
}
