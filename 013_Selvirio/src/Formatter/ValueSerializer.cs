/*
 * Writes and reads the body of built-in values after Serialization has handled the Int16 tag,
 * switching on that tag to pick the layout. Scalars go through BinaryWriter and BinaryReader.
 * Arrays and lists are an Int32 count followed by the elements, and hashtables are a count
 * followed by tagged entries. Elements of object arrays, object lists and hashtables go back
 * through Serialization.Instance on the same stream, so each carries its own tag and may be any
 * supported type or null. Both directions throw NotSupportedException for a tag they do not
 * handle.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Selvirio.Common;

namespace Selvirio.Formatter
{
    public class ValueSerializer : ISerializer
    {
        /// <summary>
        /// Reads an Int32 count, then calls readFunc that many times in order. A count of 0 gives
        /// an empty array, and a negative count makes the array allocation throw OverflowException.
        /// </summary>
        public static T[] ReadArray<T>(BinaryReader reader, Func<T> readFunc)
        {
            var count = reader.ReadInt32();
            var arrays = new T[count];
            for (int i = 0; i < count; i++)
            {
                arrays[i] = readFunc();
            }
            return arrays;
        }

        /// <summary>
        /// Writes Length as Int32, then each element through writeFunc, the layout ReadArray
        /// expects; the array must be non-null.
        /// </summary>
        public static void WriteArray<T>(T[] arrays, BinaryWriter writer, Action<T> writeFunc)
        {
            writer.Write(arrays.Length);
            foreach (var o in arrays)
            {
                writeFunc(o);
            }
        }

        /// <summary>
        /// Lists use the same count-then-elements layout as arrays, so a list written here is read
        /// back with ReadArray and wrapped in a new List.
        /// </summary>
        public static void WriteList<T>(List<T> lits, BinaryWriter writer, Action<T> writeFunc)
        {
            writer.Write(lits.Count);
            foreach (var o in lits)
            {
                writeFunc(o);
            }
        }

        /// <summary>
        /// The reader is positioned just after the tag that Serialization.ReadToObject consumed;
        /// stream is passed on so nested values can be read through Serialization.Instance.
        /// </summary>
        public object ReadToObject(BinaryReader reader, short typeTag, Stream stream)
        {
            switch (typeTag)
            {
                // Each case reads exactly what the matching WriteToStream case wrote, so a tag's
                // read and write layouts must change together.
                case 301:
                    return reader.ReadSByte();
                case 302:
                    return reader.ReadInt16();
                case 303:
                    return reader.ReadInt32();
                case 304:
                    return reader.ReadInt64();
                case 305:
                    return reader.ReadByte();
                case 306:
                    return reader.ReadUInt16();
                case 307:
                    return reader.ReadUInt32();
                case 308:
                    return reader.ReadUInt64();
                case 309:
                    return reader.ReadSingle();
                case 310:
                    return reader.ReadDouble();
                case 311:
                    return reader.ReadDecimal();
                case 312:
                    return reader.ReadBoolean();
                case 313:
                    return reader.ReadChar();
                case 314:
                    // Ticks were written in UTC. new DateTime gives an Unspecified kind, which
                    // ToLocalTime treats as UTC, so the result is local time again.
                    return new DateTime(reader.ReadInt64()).ToLocalTime();
                case 315:
                    return reader.ReadString();
                case 316:
                    // The 16 bytes come from Guid.ToByteArray and are fed back to the byte-array
                    // constructor.
                    return new Guid(reader.ReadBytes(16));
                case 317:
                    // IsolationLevel travels as its Int32 value.
                    return (IsolationLevel) reader.ReadInt32();
                case 401:
                    return ReadArray(reader, reader.ReadSByte);
                case 402:
                    return ReadArray(reader, reader.ReadInt16);
                case 403:
                    return ReadArray(reader, reader.ReadInt32);
                case 404:
                    return ReadArray(reader, reader.ReadInt64);
                case 405:
                    return ReadArray(reader, reader.ReadByte);
                case 406:
                    return ReadArray(reader, reader.ReadUInt16);
                case 407:
                    return ReadArray(reader, reader.ReadUInt32);
                case 408:
                    return ReadArray(reader, reader.ReadUInt64);
                case 409:
                    return ReadArray(reader, reader.ReadSingle);
                case 410:
                    return ReadArray(reader, reader.ReadDouble);
                case 411:
                    return ReadArray(reader, reader.ReadDecimal);
                case 412:
                    return ReadArray(reader, reader.ReadBoolean);
                case 413:
                    return ReadArray(reader, reader.ReadChar);
                case 414:
                    // Array DateTimes are built from raw ticks without ToLocalTime, matching the
                    // 414 writer, which stores Ticks without UTC conversion; the result has
                    // Unspecified kind.
                    return ReadArray(reader, () => new DateTime(reader.ReadInt64()));
                case 415:
                    return ReadArray(reader, reader.ReadString);
                case 416:
                    return ReadArray(reader, () => new Guid(reader.ReadBytes(16)));
                case 417:
                    // Each element is a full tagged value read recursively, so the array can mix
                    // types, hold nulls or nest other arrays.
                    return ReadArray(reader, () => Serialization.Instance.ReadToObject(stream));
                case 501:
                    // List tags reuse the array reader and copy the result into a new List of the
                    // element type.
                    return new List<sbyte>(ReadArray(reader, reader.ReadSByte));
                case 502:
                    return new List<short>(ReadArray(reader, reader.ReadInt16));
                case 503:
                    return new List<int>(ReadArray(reader, reader.ReadInt32));
                case 504:
                    return new List<long>(ReadArray(reader, reader.ReadInt64));
                case 505:
                    return new List<byte>(ReadArray(reader, reader.ReadByte));
                case 506:
                    return new List<ushort>(ReadArray(reader, reader.ReadUInt16));
                case 507:
                    return new List<uint>(ReadArray(reader, reader.ReadUInt32));
                case 508:
                    return new List<ulong>(ReadArray(reader, reader.ReadUInt64));
                case 509:
                    return new List<float>(ReadArray(reader, reader.ReadSingle));
                case 510:
                    return new List<double>(ReadArray(reader, reader.ReadDouble));
                case 511:
                    return new List<decimal>(ReadArray(reader, reader.ReadDecimal));
                case 512:
                    return new List<bool>(ReadArray(reader, reader.ReadBoolean));
                case 513:
                    return new List<char>(ReadArray(reader, reader.ReadChar));
                case 514:
                    return new List<DateTime>(ReadArray(reader, () => new DateTime(reader.ReadInt64())));
                case 515:
                    return new List<string>(ReadArray(reader, reader.ReadString));
                case 516:
                    return new List<Guid>(ReadArray(reader, () => new Guid(reader.ReadBytes(16))));
                case 517:
                    return new List<object>(ReadArray(reader, () => Serialization.Instance.ReadToObject(stream)));
                // Read as a count of pairs, each a tagged key followed by a tagged value; the key
                // must decode to a string, or the cast throws InvalidCastException.
                case 1003:
                    {
                        var result = new IgnoreCaseHashtable();
                        var count = reader.ReadInt32();
                        for (var i = 0; i < count; i++)
                        {
                            result.Add((string) Serialization.Instance.ReadToObject(stream),
                                       Serialization.Instance.ReadToObject(stream));
                        }
                        return result;
                    }
                // Each element is read with its own tag, normally 1003, and cast; a null element
                // comes back as null.
                case 1007:
                    {
                        var result = new List<IgnoreCaseHashtable>();
                        var count = reader.ReadInt32();
                        for (var i = 0; i < count; i++)
                        {
                            result.Add((IgnoreCaseHashtable) Serialization.Instance.ReadToObject(stream));
                        }
                        return result;
                    }
                // Same as 1007, but the count sizes an array directly.
                case 1008:
                    {
                        var count = reader.ReadInt32();

                        var result = new IgnoreCaseHashtable[count];
                        for (var i = 0; i < count; i++)
                        {
                            result[i] = (IgnoreCaseHashtable) Serialization.Instance.ReadToObject(stream);
                        }
                        return result;
                    }
            }
            throw new NotSupportedException();
        }

        /// <summary>
        /// Writes only the body. Serialization.WriteToSteam has already written the tag and chose
        /// it by the value's exact type, so each unboxing cast below matches the boxed value.
        /// </summary>
        public void WriteToStream(BinaryWriter writer, short typeTag, Stream stream, object value)
        {
            switch (typeTag)
            {
                case 301:
                    // Scalars are written at BinaryWriter's fixed sizes, e.g. int 4 bytes, long 8
                    // and decimal 16. char and string use the writer's UTF-8 encoding, and strings
                    // are length-prefixed.
                    writer.Write((sbyte) value);
                    break;
                case 302:
                    writer.Write((short) value);
                    break;
                case 303:
                    writer.Write((int) value);
                    break;

                case 304:
                    writer.Write((long) value);
                    break;
                case 305:
                    writer.Write((byte) value);
                    break;
                case 306:
                    writer.Write((ushort) value);
                    break;

                case 307:
                    writer.Write((uint) value);
                    break;
                case 308:
                    writer.Write((ulong) value);
                    break;
                case 309:
                    writer.Write((float) value);
                    break;

                case 310:
                    writer.Write((double) value);
                    break;
                case 311:
                    writer.Write((decimal) value);
                    break;
                case 312:
                    writer.Write((bool) value);
                    break;

                case 313:
                    writer.Write((char) value);
                    break;
                case 314:
                    // Converted to UTC before taking Ticks so the reader can restore local time
                    // with ToLocalTime; a Local or Unspecified value is treated as local here. For
                    // example, 08:00 local on a UTC+8 machine is stored as 00:00 UTC ticks and
                    // read back as 08:00 on a UTC+8 machine.
                    writer.Write(((DateTime) value).ToUniversalTime().Ticks);
                    break;
                case 315:
                    // Never null here, since null values are written as tag 0 before reaching this
                    // serializer.
                    writer.Write((string) value);
                    break;
                case 316:
                    writer.Write(((Guid) value).ToByteArray());
                    break;
                case 317:
                    writer.Write((int) (IsolationLevel) value);
                    break;
                case 401:
                    // writer.Write binds to the overload for the element type, so every element is
                    // written the same way as in its scalar case.
                    WriteArray((sbyte[]) value, writer, writer.Write);
                    break;
                case 402:
                    WriteArray((short[]) value, writer, writer.Write);
                    break;
                case 403:
                    WriteArray((int[]) value, writer, writer.Write);
                    break;
                case 404:
                    WriteArray((long[]) value, writer, writer.Write);
                    break;
                case 405:
                    WriteArray((byte[]) value, writer, writer.Write);
                    break;
                case 406:
                    WriteArray((ushort[]) value, writer, writer.Write);
                    break;
                case 407:
                    WriteArray((uint[]) value, writer, writer.Write);
                    break;
                case 408:
                    WriteArray((ulong[]) value, writer, writer.Write);
                    break;
                case 409:
                    WriteArray((float[]) value, writer, writer.Write);
                    break;
                case 410:
                    WriteArray((double[]) value, writer, writer.Write);
                    break;
                case 411:
                    WriteArray((decimal[]) value, writer, writer.Write);
                    break;
                case 412:
                    WriteArray((bool[]) value, writer, writer.Write);
                    break;
                case 413:
                    WriteArray((char[]) value, writer, writer.Write);
                    break;
                case 414:
                    // Ticks are written as they stand, without the UTC conversion used for tag
                    // 314.
                    WriteArray((DateTime[]) value, writer, v => writer.Write(v.Ticks));
                    break;
                case 415:
                    // Each string element must be non-null, as BinaryWriter.Write(string) throws
                    // ArgumentNullException on null, and there is no per-element tag to mark one.
                    WriteArray((string[]) value, writer, writer.Write);
                    break;
                case 416:
                    WriteArray((Guid[]) value, writer, v => writer.Write(v.ToByteArray()));
                    break;
                case 417:
                    // Each element goes through Serialization.Instance with its own tag, so nulls
                    // and mixed types are allowed.
                    WriteArray((object[]) value, writer, v => Serialization.Instance.WriteToSteam(stream, v));
                    break;
                case 501:
                    WriteList((List<sbyte>) value, writer, writer.Write);
                    break;
                case 502:
                    WriteList((List<short>) value, writer, writer.Write);
                    break;
                case 503:
                    WriteList((List<int>) value, writer, writer.Write);
                    break;
                case 504:
                    WriteList((List<long>) value, writer, writer.Write);
                    break;
                case 505:
                    WriteList((List<byte>) value, writer, writer.Write);
                    break;
                case 506:
                    WriteList((List<ushort>) value, writer, writer.Write);
                    break;
                case 507:
                    WriteList((List<uint>) value, writer, writer.Write);
                    break;
                case 508:
                    WriteList((List<ulong>) value, writer, writer.Write);
                    break;
                case 509:
                    WriteList((List<float>) value, writer, writer.Write);
                    break;
                case 510:
                    WriteList((List<double>) value, writer, writer.Write);
                    break;
                case 511:
                    WriteList((List<decimal>) value, writer, writer.Write);
                    break;
                case 512:
                    WriteList((List<bool>) value, writer, writer.Write);
                    break;
                case 513:
                    WriteList((List<char>) value, writer, writer.Write);
                    break;
                case 514:
                    // Same raw-ticks layout as the 414 array case.
                    WriteList((List<DateTime>) value, writer, v => writer.Write(v.Ticks));
                    break;
                case 515:
                    WriteList((List<string>) value, writer, writer.Write);
                    break;
                case 516:
                    WriteList((List<Guid>) value, writer, v => writer.Write(v.ToByteArray()));
                    break;
                case 517:
                    WriteList((List<object>) value, writer, v => Serialization.Instance.WriteToSteam(stream, v));
                    break;
                // Count first, then the key and value of each entry in enumeration order, both
                // tagged, matching the 1003 reader.
                case 1003:
                    var ht = (IgnoreCaseHashtable) value;
                    writer.Write(ht.Count);
                    foreach (var pair in ht)
                    {
                        Serialization.Instance.WriteToSteam(stream, pair.Key);
                        Serialization.Instance.WriteToSteam(stream, pair.Value);
                    }
                    break;
                // Each hashtable is written as a full tagged value, so the reader sees a tag per
                // element, normally 1003, or 0 for null.
                case 1007:
                    var htList = (List<IgnoreCaseHashtable>) value;
                    writer.Write(htList.Count);
                    foreach (var item in htList)
                    {
                        Serialization.Instance.WriteToSteam(stream, item);
                    }
                    break;
                // Same layout as the 1007 list: count, then tagged elements.
                case 1008:
                    var htArray = (IgnoreCaseHashtable[]) value;
                    writer.Write(htArray.Length);
                    foreach (var item in htArray)
                    {
                        Serialization.Instance.WriteToSteam(stream, item);
                    }
                    break;

                default:
                    throw new NotSupportedException();
            }
        }
    }
}
