// Stand-in for MiscUtil's endian-aware binary reader/writer (MiscUtil.IO, MiscUtil.Conversion): reads and
// writes primitive values in the converter's byte order, straight to and from the stream (no read-ahead).
using System;
using System.IO;
using System.Text;
using MiscUtil.Conversion;

namespace MiscUtil.Conversion
{
    public abstract class EndianBitConverter
    {
        public abstract bool IsLittleEndian { get; }
        public byte[] GetBytes(long value, int size)
        {
            var b = new byte[size];
            for (int i = 0; i < size; i++)
                b[IsLittleEndian ? i : size - 1 - i] = (byte)(value >> (8 * i));
            return b;
        }
        public long ToValue(byte[] b, int size)
        {
            long v = 0;
            for (int i = 0; i < size; i++)
                v |= (long)b[IsLittleEndian ? i : size - 1 - i] << (8 * i);
            return v;
        }
    }
    public sealed class LittleEndianBitConverter : EndianBitConverter { public override bool IsLittleEndian { get { return true; } } }
}

namespace MiscUtil.IO
{
    public class EndianBinaryWriter : IDisposable
    {
        readonly EndianBitConverter _c;
        public EndianBinaryWriter(EndianBitConverter bitConverter, Stream stream) { _c = bitConverter; BaseStream = stream; }
        /// <summary>
        /// The encoding is ignored in this stub; MiscUtil's writer keeps it for writing strings and
        /// chars.
        /// </summary>
        public EndianBinaryWriter(EndianBitConverter bitConverter, Stream stream, Encoding encoding) : this(bitConverter, stream) { }
        public Stream BaseStream { get; private set; }
        void Put(long v, int size) { var b = _c.GetBytes(v, size); BaseStream.Write(b, 0, size); }
        public void Write(bool value) { BaseStream.WriteByte(value ? (byte)1 : (byte)0); }
        public void Write(byte value) { BaseStream.WriteByte(value); }
        public void Write(short value) { Put(value, 2); }
        public void Write(int value) { Put(value, 4); }
        public void Write(uint value) { Put(value, 4); }
        public void Write(long value) { Put(value, 8); }
        public void Write(float value) { Put(System.BitConverter.ToInt32(System.BitConverter.GetBytes(value), 0), 4); }
        public void Write(byte[] value) { BaseStream.Write(value, 0, value.Length); }
        public void Write(byte[] value, int offset, int count) { BaseStream.Write(value, offset, count); }
        public void Close() { Dispose(); }
        /// <summary>
        /// Dispose does nothing in this stub, so the stream stays open and later writes still reach
        /// it; MiscUtil's writer disposes the stream.
        /// </summary>
        public void Dispose() { }
    }

    public class EndianBinaryReader : IDisposable
    {
        readonly EndianBitConverter _c;
        public EndianBinaryReader(EndianBitConverter bitConverter, Stream stream) { _c = bitConverter; BaseStream = stream; }
        public EndianBinaryReader(EndianBitConverter bitConverter, Stream stream, Encoding encoding) : this(bitConverter, stream) { }
        public Stream BaseStream { get; private set; }
        byte[] Take(int n)
        {
            var b = new byte[n];
            int got = 0;
            while (got < n)
            {
                int r = BaseStream.Read(b, got, n - got);
                if (r <= 0) throw new EndOfStreamException();
                got += r;
            }
            return b;
        }
        long Get(int size) { return _c.ToValue(Take(size), size); }
        public bool ReadBoolean() { return Take(1)[0] != 0; }
        public byte ReadByte() { return Take(1)[0]; }
        public short ReadInt16() { return (short)Get(2); }
        public ushort ReadUInt16() { return (ushort)Get(2); }
        public int ReadInt32() { return (int)Get(4); }
        public long ReadInt64() { return Get(8); }
        public float ReadSingle() { return System.BitConverter.ToSingle(System.BitConverter.GetBytes((int)Get(4)), 0); }
        public byte[] ReadBytes(int count)
        {
            var b = new byte[count];
            int got = 0;
            while (got < count) { int r = BaseStream.Read(b, got, count - got); if (r <= 0) break; got += r; }
            if (got < count) Array.Resize(ref b, got);
            return b;
        }
        public void Close() { Dispose(); }
        /// <summary>
        /// Dispose does nothing in this stub and leaves the stream open, unlike MiscUtil's reader,
        /// which disposes it.
        /// </summary>
        public void Dispose() { }
    }
}
