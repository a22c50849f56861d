/*
 * Writes a value as one Kind byte followed by its BinaryWriter encoding, and reads it back by
 * switching on that byte. The Kind order is the wire format: Null is 0, Bool 1, Int 2 and so on,
 * so reordering the enum changes how data already written is read.
 */
using System;
using System.IO;
namespace tps.NetWork
{
    /// <summary>
    /// Tagged values for BinaryExtensions: WriteObject puts a type byte before each value so
    /// ReadObject can give it back; null is the type byte alone.
    /// </summary>
    public static class Serialization
    {
        enum Kind : byte { Null, Bool, Int, Long, Float, Double, String, Bytes }

        public static void WriteInt(BinaryWriter bw, int value)
        {
            bw.Write(value);
        }

        public static int ReadInt(BinaryReader reader)
        {
            return reader.ReadInt32();
        }

        public static void WriteObject(BinaryWriter bw, object obj)
        {
            if (obj == null) { bw.Write((byte)Kind.Null); return; }
            if (obj is bool) { bw.Write((byte)Kind.Bool); bw.Write((bool)obj); return; }
            // Example: 5 becomes 02 05 00 00 00, the Kind byte and then a little-endian int.
            if (obj is int) { bw.Write((byte)Kind.Int); bw.Write((int)obj); return; }
            if (obj is long) { bw.Write((byte)Kind.Long); bw.Write((long)obj); return; }
            if (obj is float) { bw.Write((byte)Kind.Float); bw.Write((float)obj); return; }
            if (obj is double) { bw.Write((byte)Kind.Double); bw.Write((double)obj); return; }
            if (obj is string) { bw.Write((byte)Kind.String); bw.Write((string)obj); return; }
            var bytes = obj as byte[];
            // Byte arrays carry their int length before the bytes, since ReadBytes needs a count.
            if (bytes != null) { bw.Write((byte)Kind.Bytes); bw.Write(bytes.Length); bw.Write(bytes); return; }
            // Reached before anything is written, so an unsupported value leaves the stream
            // unchanged.
            throw new NotSupportedException("Can not serialize " + obj.GetType());
        }

        public static object ReadObject(BinaryReader reader)
        {
            var kind = (Kind)reader.ReadByte();
            switch (kind)
            {
                case Kind.Null: return null;
                case Kind.Bool: return reader.ReadBoolean();
                case Kind.Int: return reader.ReadInt32();
                case Kind.Long: return reader.ReadInt64();
                case Kind.Float: return reader.ReadSingle();
                case Kind.Double: return reader.ReadDouble();
                case Kind.String: return reader.ReadString();
                case Kind.Bytes: return reader.ReadBytes(reader.ReadInt32());
            }
            // An unknown Kind byte stops reading, since the size of what follows cannot be known.
            throw new InvalidDataException("Unknown value type: " + kind);
        }
    }
}
