using System.IO;
using System.Text;

namespace OPFrame.Net
{
	/// <summary>
	/// Read/write helpers that ByteBuf calls on BWriter/BReader. The plain ones are little-endian
	/// fixed-width values (C structs); the N ones are protobuf wire format with 1-byte tags
	/// (field number &lt;&lt; 3 | wire type), varint numbers and length-delimited UTF-8 strings.
	/// </summary>
	public static class BinaryExtension
	{
		public static void writeByte(this BWriter w, byte value) { w.Write(value); }
		public static void writeShort(this BWriter w, short value) { w.Write(value); }
		public static void writeInt(this BWriter w, int value) { w.Write(value); }
		public static void writeUInt(this BWriter w, uint value) { w.Write(value); }
		public static void writeLong(this BWriter w, long value) { w.Write(value); }
		public static void writeFloat(this BWriter w, float value) { w.Write(value); }
		public static void writeBoolean(this BWriter w, bool value) { w.Write(value); }

		public static byte readByte(this BReader r) { return r.ReadByte(); }
		public static short readShort(this BReader r) { return r.ReadInt16(); }
		/// <summary>
		/// Frame-head short: little-endian like writeShort, but unsigned, so cmds up to 65535 decode.
		/// </summary>
		public static int HReadShort(this BReader r) { return r.ReadUInt16(); }
		public static int readInt(this BReader r) { return r.ReadInt32(); }
		public static long readInt64(this BReader r) { return r.ReadInt64(); }
		public static float readFloat(this BReader r) { return r.ReadSingle(); }
		public static bool readBoolean(this BReader r) { return r.ReadBoolean(); }

		#region protobuf wire format
		static void WriteVarint(Stream s, ulong value)
		{
			while (value >= 0x80)
			{
				s.WriteByte((byte)(value | 0x80));
				value >>= 7;
			}
			s.WriteByte((byte)value);
		}

		/// <summary>
		/// Reads a varint at the stream position; count is how many bytes it took.
		/// </summary>
		static ulong ReadVarint(Stream s, out int count)
		{
			ulong result = 0;
			count = 0;
			for (int shift = 0; shift < 64; shift += 7)
			{
				int b = s.ReadByte();
				if (b < 0)
					break;
				count++;
				result |= (ulong)(b & 0x7f) << shift;
				if ((b & 0x80) == 0)
					break;
			}
			return result;
		}

		static void WriteTag(BWriter w, int fieldNo, int wireType)
		{
			WriteVarint(w.BaseStream, (ulong)((fieldNo << 3) | wireType));
		}

		/// <summary>
		/// Negative ints are sign-extended to 64 bits (10 bytes), as protobuf int32 does.
		/// </summary>
		public static void NWriteInt(this BWriter w, int value, int fieldNo)
		{
			WriteTag(w, fieldNo, 0);
			WriteVarint(w.BaseStream, (ulong)(long)value);
		}

		public static void NWriteLong(this BWriter w, long value, int fieldNo)
		{
			WriteTag(w, fieldNo, 0);
			WriteVarint(w.BaseStream, (ulong)value);
		}

		public static void NWriteBool(this BWriter w, bool value, int fieldNo)
		{
			WriteTag(w, fieldNo, 0);
			w.BaseStream.WriteByte(value ? (byte)1 : (byte)0);
		}

		public static void NWriteString(this BWriter w, string value, int fieldNo)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(value);
			WriteTag(w, fieldNo, 2);
			WriteVarint(w.BaseStream, (ulong)bytes.Length);
			w.BaseStream.Write(bytes, 0, bytes.Length);
		}

		/// <summary>
		/// Peeks the tag byte without consuming it: returns the wire type and gives the field number;
		/// -1 at the end of the data.
		/// </summary>
		public static int ShowTag(this BReader r, out int fieldNo)
		{
			Stream s = r.BaseStream;
			long pos = s.Position;
			int tag = s.ReadByte();
			s.Position = pos;
			if (tag < 0)
			{
				fieldNo = 0;
				return -1;
			}
			fieldNo = tag >> 3;
			return tag & 7;
		}

		/// <summary>
		/// Peeks a length-delimited field without consuming it: gives its field number and body length
		/// and returns the whole field's size (tag + length varint + body), or -1 if the field at the
		/// position is not length-delimited.
		/// </summary>
		public static int ShowDelimiTag(this BReader r, out int fieldNo, out int bodyLen)
		{
			bodyLen = 0;
			Stream s = r.BaseStream;
			long pos = s.Position;
			int tag = s.ReadByte();
			fieldNo = tag < 0 ? 0 : tag >> 3;
			if (tag < 0 || (tag & 7) != 2)
			{
				s.Position = pos;
				return -1;
			}
			int count;
			bodyLen = (int)ReadVarint(s, out count);
			s.Position = pos;
			return 1 + count + bodyLen;
		}

		public static void MovePostion(this BReader r, int count)
		{
			r.BaseStream.Position += count;
		}

		/// <summary>
		/// Reads a varint value after its tag; len counts the tag byte too.
		/// </summary>
		public static int NReadInt(this BReader r, out int len)
		{
			int count;
			int value = (int)ReadVarint(r.BaseStream, out count);
			len = count + 1;
			return value;
		}

		public static long NReadLong(this BReader r, out int len)
		{
			int count;
			long value = (long)ReadVarint(r.BaseStream, out count);
			len = count + 1;
			return value;
		}

		public static bool NReadBool(this BReader r)
		{
			return r.BaseStream.ReadByte() > 0;
		}

		public static string NReadString(this BReader r, int len)
		{
			return Encoding.UTF8.GetString(r.ReadBytes(len));
		}
		#endregion
	}
}
