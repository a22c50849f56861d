/*
 * Fixes MiscUtil's endian binary writer and reader to little-endian byte order for any stream.
 */
using System.IO;
using MiscUtil.IO;
using MiscUtil.Conversion;

public class BWriter : EndianBinaryWriter
{
	public BWriter(Stream stream) : base(new LittleEndianBitConverter(), stream)
	{}
}
public class BReader : EndianBinaryReader
{
	public BReader(Stream stream) : base(new LittleEndianBitConverter(), stream)
	{}
}
