/*
 * Stand-in for the protobuf runtime in the shape that the protocol messages use: an IMessage with
 * MergeFrom/WriteTo/CalculateSize, MessageParser<T>, FieldCodec, RepeatedField<T> and the coded
 * streams. The served Google.Protobuf package declares another IMessage in the same namespace, so
 * the wire encoding (varints, zigzag-free int32/int64/uint64, bools, UTF-8 strings and
 * length-delimited messages) is written here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Google.Protobuf
{
    public interface IMessage
    {
        void MergeFrom(CodedInputStream input);
        void WriteTo(CodedOutputStream output);
        int CalculateSize();
    }

    public class InvalidProtocolBufferException : IOException
    {
        public InvalidProtocolBufferException(string message) : base(message) { }
    }

    public static class ProtoPreconditions
    {
        public static T CheckNotNull<T>(T value, string name) where T : class => value ?? throw new ArgumentNullException(name);
    }

    public static class MessageExtensions
    {
        public static void WriteTo(this IMessage message, Stream output)
        {
            var coded = new CodedOutputStream(output);
            message.WriteTo(coded);
            coded.Flush();
        }
        public static byte[] ToByteArray(this IMessage message)
        {
            var ms = new MemoryStream();
            message.WriteTo(ms);
            return ms.ToArray();
        }
    }

    public class MessageParser<T> where T : IMessage
    {
        readonly Func<T> factory;
        public MessageParser(Func<T> factory) { this.factory = factory; }
        public T CreateTemplate() => factory();
        public T ParseFrom(Stream input) { var m = factory(); m.MergeFrom(new CodedInputStream(input)); return m; }
        public T ParseFrom(byte[] data) => ParseFrom(new MemoryStream(data));
    }

    public static class FieldCodec
    {
        public static FieldCodec<T> ForMessage<T>(uint tag, MessageParser<T> parser) where T : class, IMessage =>
            new FieldCodec<T>(tag, (o, v) => o.WriteMessage(v), i => { var m = parser.CreateTemplate(); i.ReadMessage(m); return m; }, v => CodedOutputStream.ComputeMessageSize(v));
    }

    public sealed class FieldCodec<T>
    {
        internal readonly uint Tag;
        internal readonly Action<CodedOutputStream, T> Write;
        internal readonly Func<CodedInputStream, T> Read;
        internal readonly Func<T, int> Size;
        internal FieldCodec(uint tag, Action<CodedOutputStream, T> write, Func<CodedInputStream, T> read, Func<T, int> size)
        {
            Tag = tag; Write = write; Read = read; Size = size;
        }
    }

    public sealed class CodedOutputStream
    {
        readonly Stream output;
        public CodedOutputStream(Stream output) { this.output = output; }
        public CodedOutputStream(byte[] buffer) : this(new MemoryStream(buffer)) { }

        public void WriteRawTag(byte b1) => output.WriteByte(b1);
        public void WriteRawTag(byte b1, byte b2) { output.WriteByte(b1); output.WriteByte(b2); }
        public void WriteRawVarint64(ulong value)
        {
            while (value > 0x7F) { output.WriteByte((byte)((value & 0x7F) | 0x80)); value >>= 7; }
            output.WriteByte((byte)value);
        }
        public void WriteInt32(int value) => WriteRawVarint64((ulong)(long)value);
        public void WriteInt64(long value) => WriteRawVarint64((ulong)value);
        public void WriteUInt64(ulong value) => WriteRawVarint64(value);
        public void WriteBool(bool value) => output.WriteByte(value ? (byte)1 : (byte)0);
        public void WriteString(string value)
        {
            var bytes = Encoding.UTF8.GetBytes(value);
            WriteRawVarint64((ulong)bytes.Length);
            output.Write(bytes, 0, bytes.Length);
        }
        public void WriteMessage(IMessage value)
        {
            WriteRawVarint64((ulong)value.CalculateSize());
            value.WriteTo(this);
        }
        public void Flush() => output.Flush();

        public static int ComputeRawVarint64Size(ulong value)
        {
            int n = 1;
            while (value > 0x7F) { n++; value >>= 7; }
            return n;
        }
        public static int ComputeInt32Size(int value) => ComputeRawVarint64Size((ulong)(long)value);
        public static int ComputeInt64Size(long value) => ComputeRawVarint64Size((ulong)value);
        public static int ComputeUInt64Size(ulong value) => ComputeRawVarint64Size(value);
        public static int ComputeBoolSize(bool value) => 1;
        public static int ComputeLengthSize(int length) => ComputeRawVarint64Size((ulong)length);
        public static int ComputeStringSize(string value)
        {
            int n = Encoding.UTF8.GetByteCount(value);
            return ComputeLengthSize(n) + n;
        }
        public static int ComputeMessageSize(IMessage value)
        {
            int n = value.CalculateSize();
            return ComputeLengthSize(n) + n;
        }
    }

    public sealed class CodedInputStream
    {
        readonly Stream input;
        long limit = long.MaxValue;
        uint lastTag;
        public CodedInputStream(Stream input) { this.input = input; }
        public CodedInputStream(byte[] buffer) : this(new MemoryStream(buffer)) { }

        bool AtEnd => input.Position >= limit || input.Position >= input.Length;

        int ReadByte()
        {
            if (input.Position >= limit) throw new InvalidProtocolBufferException("read past the end of a nested message");
            int b = input.ReadByte();
            if (b < 0) throw new InvalidProtocolBufferException("truncated message");
            return b;
        }

        public ulong ReadRawVarint64()
        {
            ulong result = 0;
            for (int shift = 0; shift < 64; shift += 7)
            {
                int b = ReadByte();
                result |= (ulong)(b & 0x7F) << shift;
                if ((b & 0x80) == 0) return result;
            }
            throw new InvalidProtocolBufferException("malformed varint");
        }

        /// <summary>Returns 0 at the end of the input or of the current nested message.</summary>
        public uint ReadTag()
        {
            if (AtEnd) return lastTag = 0;
            lastTag = (uint)ReadRawVarint64();
            if (lastTag >> 3 == 0) throw new InvalidProtocolBufferException("invalid tag " + lastTag);
            return lastTag;
        }
        public int ReadInt32() => (int)ReadRawVarint64();
        public long ReadInt64() => (long)ReadRawVarint64();
        public ulong ReadUInt64() => ReadRawVarint64();
        public bool ReadBool() => ReadRawVarint64() != 0;
        public string ReadString() => Encoding.UTF8.GetString(ReadRawBytes(ReadLength()));
        int ReadLength()
        {
            int n = (int)ReadRawVarint64();
            if (n < 0 || input.Position + n > Math.Min(limit, input.Length)) throw new InvalidProtocolBufferException("length past the end of the message");
            return n;
        }
        byte[] ReadRawBytes(int n)
        {
            var bytes = new byte[n];
            int got = 0;
            while (got < n) got += input.Read(bytes, got, n - got);
            return bytes;
        }
        public void ReadMessage(IMessage message)
        {
            int n = ReadLength();
            long old = limit;
            limit = input.Position + n;
            message.MergeFrom(this);
            input.Position = limit;
            limit = old;
            lastTag = 0;
        }
        public void SkipLastField()
        {
            // Only wire types 0, 1, 2 and 5 are skipped, so a group field (start-group, wire type
            // 3) throws here. The protobuf library skips whole groups.
            switch (lastTag & 7)
            {
                case 0: ReadRawVarint64(); break;
                case 1: ReadRawBytes(8); break;
                case 2: ReadRawBytes(ReadLength()); break;
                case 5: ReadRawBytes(4); break;
                default: throw new InvalidProtocolBufferException("unsupported wire type in tag " + lastTag);
            }
        }
    }
}

namespace Google.Protobuf.Collections
{
    public sealed class RepeatedField<T> : IList<T>
    {
        readonly List<T> items = new List<T>();
        /// <summary>
        /// Exactly one entry is read per call, and no packed form is handled. The library's
        /// AddEntriesFrom also reads a packed run of entries for packable types.
        /// </summary>
        public void AddEntriesFrom(CodedInputStream input, FieldCodec<T> codec) => items.Add(codec.Read(input));
        public void WriteTo(CodedOutputStream output, FieldCodec<T> codec)
        {
            foreach (var item in items)
            {
                output.WriteRawVarint64(codec.Tag);
                codec.Write(output, item);
            }
        }
        public int CalculateSize(FieldCodec<T> codec)
        {
            int size = 0;
            foreach (var item in items) size += CodedOutputStream.ComputeRawVarint64Size(codec.Tag) + codec.Size(item);
            return size;
        }
        public void AddRange(IEnumerable<T> values) => items.AddRange(values);
        public T this[int index] { get => items[index]; set => items[index] = value; }
        public int Count => items.Count;
        public bool IsReadOnly => false;
        public void Add(T item) => items.Add(item);
        public void Clear() => items.Clear();
        public bool Contains(T item) => items.Contains(item);
        public void CopyTo(T[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);
        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
        public int IndexOf(T item) => items.IndexOf(item);
        public void Insert(int index, T item) => items.Insert(index, item);
        public bool Remove(T item) => items.Remove(item);
        public void RemoveAt(int index) => items.RemoveAt(index);
    }
}



namespace Google.Protobuf.Reflection
{
    /// <summary>Describes a message type; the messages here name the namespace only.</summary>
    public sealed class MessageDescriptor { }
}
