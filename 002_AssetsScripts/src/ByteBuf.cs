/*
 * Serializes and deserializes packet fields over a BWriter/BReader pair using two wire formats. In
 * the plain format, arrays, strings and byte blocks carry an int length prefix or a width the
 * caller fixes. In the tagged format (the N-methods), each field is matched by a per-field index
 * and a running byte budget. CPacket objects plug into both formats by calling back into ByteBuf
 * from their own read and write. NetSendCenter keeps a registry of event names paired with their
 * string hash codes, built once, so a hash can be mapped back to a name. PacketCoder builds an RC4
 * state from a fixed key and XORs a byte range in place with its keystream.
 */
using Assets.Scripts;
using System;
using System.Collections.Generic;

using System.IO;
using System.Text;
using System.Runtime.CompilerServices;
using OPFrame.Net;

/// <summary>
/// A reset overload must run before any other member, because every member goes through
/// mWriter/mReader or their MemoryStream. Both sides must make write and read calls in the same
/// order and with the same widths, since nothing in the plain format identifies a field.
/// </summary>
public unsafe class ByteBuf
{
    public static Encoding UTF8 = Encoding.UTF8;
    /// <summary>
    /// Target of all write calls; set by reset(BWriter) or reset(BWriter, BReader).
    /// </summary>
    public BWriter mWriter;
    public BReader mReader;
    /// <summary>
    /// Cached by reset with an as-cast, so it is null when the writer's base stream is not a
    /// MemoryStream. The position-based members (writerIndex, positioned writes, getWriterBytes)
    /// then cannot work.
    /// </summary>
    public MemoryStream writeStream;
    public MemoryStream readStream;
    /// <summary>
    /// Replaces only the writer side; mReader and readStream keep whatever they held before.
    /// </summary>
    public void reset(BWriter mWriter)
    {
        this.mWriter = mWriter;
        writeStream = mWriter.BaseStream as MemoryStream;
    }
    public void reset(BReader reader)
    {
        this.mReader = reader;
        readStream = mReader.BaseStream as MemoryStream;
    }
    /// <summary>
    /// Sets both sides at once, with the same as-cast rule for each stream field.
    /// </summary>
    public void reset(BWriter writer, BReader reader)
    {
        this.mWriter = writer;
        this.mReader = reader;

        writeStream = writer.BaseStream as MemoryStream;
        readStream = mReader.BaseStream as MemoryStream;
    }

    #region 自定义成员
    delegate void MyDelegate(ref int index);
    MyDelegate myDelegate;
    /// <summary>
    /// Remaining byte budget of the tagged object being read. Each N-read subtracts what it
    /// consumed, and a value below 1 makes every N-read return its default without touching the
    /// stream. NReadObject swaps in the body length for nested reads and restores the outer budget
    /// afterwards.
    /// </summary>
    public int leght;
    /// <summary>
    /// Field index expected next in the tagged format. Every N-read and N-write advances it by one
    /// whether or not the field was found, so a missing field still keeps the later fields aligned.
    /// </summary>
    public int index;
    #endregion

    /// <summary>
    /// Reads and sets the write position directly. Setting it lets a caller go back and patch an
    /// earlier field, after which further writes continue from there.
    /// </summary>
    public int writerIndex
    {
        get
        {
            return (int)writeStream.Position;
        }
        set
        {
            writeStream.Position = value;
        }

    }
    /// <summary>
    /// Reports the current position rather than the stream's Length, so after a positioned write
    /// such as writeInt(index, value) it is the end of that patched field.
    /// </summary>
    public int writerLength
    {
        get
        {
            return (int)writeStream.Position;
        }
    }

    /// <summary>
    /// Position of the read stream, i.e. how many bytes have been consumed from its start.
    /// </summary>
    public int readLength
    {
        get
        {
            return (int)readStream.Position;
        }
    }

    /// <summary>
    /// Copies the first length bytes of the written data. Reading advances the stream, so
    /// afterwards writerIndex equals the number of bytes copied (length 12 leaves the position at
    /// 12) and the next write lands there. If fewer bytes exist, the tail of the array stays zero.
    /// </summary>
    public byte[] getWriterBytes(int length)
    {
        byte[] tmp = new byte[length];
        writeStream.Position = 0;
        writeStream.Read(tmp, 0, length);

        return tmp;
    }
    /// <summary>
    /// Returns the whole read stream's contents, regardless of how much has already been read.
    /// </summary>
    public byte[] getReadBytes()
    {
        return readStream.ToArray();
    }

    /// <summary>
    /// GetBuffer hands back the stream's internal array, which can be longer than the data written;
    /// writerLength or getWriterBytes give the meaningful part.
    /// </summary>
    public byte[] getWriterBuff()
    {
        return (mWriter.BaseStream as MemoryStream).GetBuffer();
    }

    public void writeByte(int value)
    {
        mWriter.writeByte((byte)value);
    }

    /// <summary>
    /// Moves the write position to index and leaves it there, so a following plain write continues
    /// at index + 1 rather than at the previous end. writeInt(index, value) and writeShort(index,
    /// value) behave the same way.
    /// </summary>
    public void writeByte(int index, int value)
    {
        writeStream.Position = index;
        writeByte(value);
    }

    public byte readByte()
    {
        return mReader.readByte();
    }


    public void writeInt(int value)
    {
        mWriter.writeInt(value);
    }

    public void writeUint(uint value)
    {
        mWriter.writeUInt(value);
    }

    public void writeInt(int index, int value)
    {
        writeStream.Position = index;
        writeInt(value);
    }

    public int readInt()
    {
        return mReader.readInt();
    }

    public void writeShort(int value)
    {
        mWriter.writeShort((short)value);
    }

    public void writeShort(int index, short value)
    {
        writeStream.Position = index;
        writeShort(value);
    }
    public int HReadShort()
    {
        return mReader.HReadShort();
    }
    public short readShort()
    {
        return mReader.readShort();
    }
    public void writeLong(long value)
    {
        mWriter.writeLong(value);
    }
    public long readLong()
    {
        return mReader.readInt64();
    }
    public void writeFloat(float value)
    {
        mWriter.writeFloat(value);
    }
    public float readFloat()
    {
        return mReader.readFloat();
    }
    public void writeBoolean(bool v)
    {
        mWriter.writeBoolean(v);
    }
    public bool readBoolean()
    {
        return mReader.readBoolean();
    }
    /// <summary>
    /// Reads length booleans with no count prefix; zero yields null rather than an empty array.
    /// </summary>
    public bool[] readBooleanS(int length)
    {
        if (length == 0)
        {
            return null;
        }
        bool[] arr = new bool[length];
        for (int i = 0; i < length; i++)
        {
            arr[i] = mReader.readBoolean();
        }
        return arr;
    }

    /// <summary>
    /// Delegates to the object's own write, which calls back into this ByteBuf for each of its
    /// fields.
    /// </summary>
    public void writeObject(CPacket v)
    {
        v.write(this);
    }
    /// <summary>
    /// The parameterless constructor lets a fresh instance fill itself from the current read
    /// position.
    /// </summary>
    public T readObject<T>() where T : CPacket, new()
    {
        T value = new T();
        value.read(this);
        return value;
    }

    /// <summary>
    /// Writes length-prefixed GB2312 text. Null and empty both write a zero prefix, so both read
    /// back as "" from readString(). The byte count is cast to short before writeInt stores it.
    /// </summary>
    public void writeString(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            mWriter.writeInt(0);
            return;
        }

        byte[] arr = Encoding.GetEncoding("GB2312").GetBytes(value);
        mWriter.writeInt((short)arr.Length);
        mWriter.Write(arr);
    }
    /// <summary>
    /// Counterpart of writeString(string): reads the int prefix, then exactly that many bytes.
    /// </summary>
    public string readString()
    {
        int value = mReader.readInt();

        if (value == 0)
        {
            return "";
        }
        byte[] bytes = mReader.ReadBytes(value);
        return Encoding.GetEncoding("GB2312").GetString(bytes);
    }
    /// <summary>
    /// Fixed-width field: the GB2312 bytes are cut or zero-padded to exactly length bytes, with no
    /// prefix. "AB" with length 4 writes 'A','B',0,0, and a 6-byte encoding with length 4 keeps
    /// only its first 4 bytes. Null or empty writes length zeros.
    /// </summary>
    public void writeString(string value, int length)
    {
        if (string.IsNullOrEmpty(value))
        {
            byte[] bytes = new byte[length];
            mWriter.Write(bytes);
            return;
        }

        byte[] arr = Encoding.GetEncoding("GB2312").GetBytes(value);
        int len = arr.Length;
        byte[] newArr = new byte[length];
        for (int i = 0; i < length; i++)
        {
            if (i < len)
            {
                newArr[i] = arr[i];
            }
            else
            {
                newArr[i] = 0;
            }
        }

        mWriter.Write(newArr);
    }
    /// <summary>
    /// Reads exactly length bytes, then decodes only the run before the first zero byte; k ends as
    /// that run's length minus one. For 'A','B',0,0, k becomes 1 and two bytes are decoded; a
    /// leading zero leaves k at -1 and gives "". Zero length returns null without reading.
    /// </summary>
    public string readString(int length)
    {
        if (length == 0)
        {
            return null;
        }

        byte[] bytes = mReader.ReadBytes(length);
        int i, k = -1;
        for (i = 0; i < length; i++)
        {
            if (bytes[i] == 0)
            {
                break;
            }
            else
            {
                k++;
            }
        }
        Encoding encode = Encoding.GetEncoding("GB2312");
        if (k < 0)
        {
            return "";
        }
        return encode.GetString(bytes, 0, k + 1);
    }

    /// <summary>
    /// Reads len1 fixed-width strings of len2 bytes each, mirroring a writer that called
    /// writeString(value, len2) len1 times. Either size being zero gives null and reads nothing.
    /// </summary>
    public string[] readStringS(int len1, int len2)
    {
        if (len1 == 0 || len2 == 0)
        {
            return null;
        }

        string[] arr = new string[len1];
        for (int i = 0; i < len1; i++)
        {
            arr[i] = readString(len2);
        }
        return arr;
    }
    /// <summary>
    /// Writes an int count and then the raw bytes. Null and empty both write 0, which readBytes()
    /// turns back into null.
    /// </summary>
    public void writeBytes(byte[] v)
    {
        if (v == null || v.Length == 0)
        {
            writeInt(0);
            return;
        }
        writeInt(v.Length);
        mWriter.Write(v);
    }
    public byte[] readBytes()
    {
        int value = mReader.readInt();
        if (value == 0)
        {
            return null;
        }
        return mReader.ReadBytes(value);
    }
    /// <summary>
    /// Fixed-width block with no prefix: the data is truncated or zero-padded to length bytes, and
    /// null writes length zeros.
    /// </summary>
    public void writeBytes(byte[] v, int length)
    {
        if (v == null)
        {
            byte[] b = new byte[length];

            mWriter.Write(b);
            return;
        }

        int len = v.Length;
        byte[] newV = new byte[length];
        for (int i = 0; i < length; i++)
        {
            if (i < len)
            {
                newV[i] = v[i];
            }
            else
            {
                newV[i] = 0;
            }
        }

        mWriter.Write(newV);
    }
    /// <summary>
    /// No prefix; the caller must supply the same width that was used when writing.
    /// </summary>
    public byte[] readBytes(int length)
    {
        if (length == 0)
        {
            return null;
        }
        return mReader.ReadBytes(length);
    }

    /// <summary>
    /// Count-prefixed int array. Null and empty both encode as count 0, which readInts() returns as
    /// null. writeShorts, writeLongs and writeObjectArray follow the same pattern.
    /// </summary>
    public void writeInts(int[] v)
    {
        if (v == null || v.Length == 0)
        {
            writeInt(0);
            return;
        }
        writeInt(v.Length);
        for (int i = 0; i < v.Length; i++)
        {
            writeInt(v[i]);
        }
    }
    public int[] readInts()
    {
        int value = readInt();
        if (value == 0)
        {
            return null;
        }
        int[] arr = new int[value];
        for (int i = 0; i < value; i++)
        {
            arr[i] = readInt();
        }
        return arr;
    }
    /// <summary>
    /// Always writes exactly length ints: extra elements of v are dropped and missing ones become
    /// 0, so {5,6} with length 4 writes 5,6,0,0. readInts(length) reads this layout back.
    /// </summary>
    public void writeInts(int[] v, int length)
    {
        if (v == null)
        {
            for (int i = 0; i < length; i++)
            {
                writeInt(0);
            }
            return;
        }
        int len = v.Length;
        for (int i = 0; i < length; i++)
        {
            if (i < len)
            {
                writeInt(v[i]);
            }
            else
            {
                writeInt(0);
            }
        }
    }
    /// <summary>
    /// Reads a fixed count with no prefix; zero gives null.
    /// </summary>
    public int[] readInts(int length)
    {
        if (length == 0)
        {
            return null;
        }
        int[] arr = new int[length];
        for (int i = 0; i < length; i++)
        {
            arr[i] = readInt();
        }
        return arr;
    }

    public void writeShorts(short[] v)
    {
        if (v == null || v.Length == 0)
        {
            writeInt(0);
            return;
        }
        writeInt(v.Length);
        for (int i = 0; i < v.Length; i++)
        {
            writeShort(v[i]);
        }
    }
    public short[] readShorts()
    {
        int value = readInt();
        if (value == 0)
        {
            return null;
        }
        short[] arr = new short[value];
        for (int i = 0; i < value; i++)
        {
            arr[i] = readShort();
        }
        return arr;
    }
    /// <summary>
    /// Same fixed-width rule as writeInts(int[], int), applied to shorts.
    /// </summary>
    public void writeShorts(short[] v, int length)
    {
        if (v == null)
        {
            for (int i = 0; i < length; i++)
            {
                writeShort(0);
            }
            return;
        }
        int len = v.Length;
        for (int i = 0; i < length; i++)
        {
            if (i < len)
            {
                writeShort(v[i]);
            }
            else
            {
                writeShort(0);
            }
        }
    }
    public short[] readShorts(int length)
    {
        if (length == 0)
        {
            return null;
        }
        short[] arr = new short[length];
        for (int i = 0; i < length; i++)
        {
            arr[i] = readShort();
        }
        return arr;
    }

    public void writeLongs(long[] v)
    {
        if (v == null || v.Length == 0)
        {
            writeInt(0);
            return;
        }
        writeInt(v.Length);
        for (int i = 0; i < v.Length; i++)
        {
            writeLong(v[i]);
        }
    }
    public long[] readLongs()
    {
        int value = readInt();
        if (value == 0)
        {
            return null;
        }
        long[] arr = new long[value];
        for (int i = 0; i < value; i++)
        {
            arr[i] = readLong();
        }
        return arr;
    }
    /// <summary>
    /// Same fixed-width rule as writeInts(int[], int), applied to longs.
    /// </summary>
    public void writeLongs(long[] v, int length)
    {
        if (v == null)
        {
            for (int i = 0; i < length; i++)
            {
                writeLong(0);
            }
            return;
        }
        int len = v.Length;
        for (int i = 0; i < length; i++)
        {
            if (i < len)
            {
                writeLong(v[i]);
            }
            else
            {
                writeLong(0);
            }
        }
    }
    public long[] readLongs(int length)
    {
        if (length == 0)
        {
            return null;
        }
        long[] arr = new long[length];
        for (int i = 0; i < length; i++)
        {
            arr[i] = readLong();
        }
        return arr;
    }

    /// <summary>
    /// Writes a count prefix, then each object through its own write. A list with no items writes
    /// only 0 and reads back as null.
    /// </summary>
    public void writeObjectArray(List<CPacket> v)
    {
        if (v == null || v.Count == 0)
        {
            writeInt(0);
            return;
        }
        writeInt(v.Count);
        for (int i = 0; i < v.Count; i++)
        {
            writeObject(v[i]);
        }
    }

    /// <summary>
    /// Produces the same layout as writeObjectArray.
    /// </summary>
    public void writeObjectArrays(List<CPacket> v)
    {
        if (v == null || v.Count == 0)
        {
            writeInt(0);
            return;
        }
        writeInt(v.Count);
        for (int i = 0; i < v.Count; i++)
        {
            writeObject(v[i]);
        }
    }

    /// <summary>
    /// Expects the count prefix written by writeObjectArray; each element is a new T filled by its
    /// own read.
    /// </summary>
    public List<T> readObjectArray<T>() where T : CPacket, new()
    {
        int value = readInt();
        if (value == 0)
        {
            return null;

        }
        List<T> arrs = new List<T>();
        for (int i = 0; i < value; i++)
        {
            arrs.Add(readObject<T>());
        }
        return arrs;
    }
    /// <summary>
    /// Fixed count with no prefix; zero gives null.
    /// </summary>
    public List<T> readObjectArray<T>(int length) where T : CPacket, new()
    {
        if (length == 0)
        {
            return null;
        }
        List<T> arrs = new List<T>();
        for (int i = 0; i < length; i++)
        {
            arrs.Add(readObject<T>());
        }
        return arrs;
    }

    /// <summary>
    /// Writes len1 rows of exactly len2 bytes each. Rows beyond v's length, or every row when v is
    /// null, are zeros. For example, two rows with len1 3 and len2 4 give 12 bytes, the last 4 of
    /// them zero.
    /// </summary>
    public void writeBytess(byte[][] v, int len1, int len2)
    {
        if (v == null)
        {
            for (int i = 0; i < len1; i++)
            {
                writeBytes(null, len2);
            }
            return;
        }
        int len = v.Length;
        for (int i = 0; i < len1; i++)
        {
            if (i < len)
            {
                writeBytes(v[i], len2);
            }
            else
            {
                writeBytes(null, len2);
            }
        }
    }
    /// <summary>
    /// Mirror of writeBytess; each row is read with readBytes(len2).
    /// </summary>
    public byte[][] readBytess(int len1, int len2)
    {
        if (len1 == 0 || len2 == 0)
        {
            return null;
        }
        byte[][] arr = new byte[len1][];
        for (int i = 0; i < len1; i++)
        {
            arr[i] = readBytes(len2);
        }
        return arr;
    }


    /// <summary>
    /// Raw bytes with no length prefix, so the reader must already know the count.
    /// </summary>
    public void _writeBytes(byte[] bytes, int offset, int count)
    {
        mWriter.Write(bytes, offset, count);
    }

    public byte[] _readBytes(int count)
    {
        return mReader.ReadBytes(count);
    }

    #region 自定义IO
    //自定义IO
    public int NReadInt()//读取Int
    {
        // A tagged field is read only when budget remains, the peeked field index equals index,
        // and the tag is 0. Any other case returns 0 without moving the stream, so the next call
        // can try the same bytes against the next index.
        if (leght < 1)//长度小于一说明没有信息 则跳过
        {
            index++;//索引下标加一
            return 0;//返回0
        }

        int showIndex = 0;//声明索引下标
        int tag = mReader.ShowTag(out showIndex);//查看标记头及其索引下标（用于区分不同数据类型的头）

        if (index != showIndex || tag != 0)//索引下标不相等 或 标记头不等于零
        {
            index++;//索引下标加一
            return 0;//返回0
        }
        mReader.MovePostion(1);//移动位置 将上述头读取掉
        int tagLen = 0;//声明标记长度
        // The reader reports the consumed size through tagLen, and that is the amount leght is
        // reduced by.
        int result = mReader.NReadInt(out tagLen);//读取Int值 out 读取的长度
        leght -= tagLen;//信息总量减去读取的长度
        index++;//索引下标自加1
        return result;//返回结果
    }

    public bool NReadBool()//读取bool
    {
        if (leght < 1)//长度小于一说明没有信息 则跳过
        {
            index++;//索引下标加一
            return false;//返回false
        }

        int showIndex = 0;//声明索引下标
        int tag = mReader.ShowTag(out showIndex);//查看标记头及其索引下标（用于区分不同数据类型的头）

        if (index != showIndex || tag != 0)//索引下标不相等 或 标记头不等于零
        {
            index++;//索引下标加一
            return false;//返回false
        }
        mReader.MovePostion(1);//移动位置 将上述头读取掉
        bool result = mReader.NReadBool();//读取Bool值
        leght -= 2;//信息总量减去值的长度 Bool值的长度为2 代表头（1）和值各占一个字节
        index++;//索引下标自加1
        return result;//返回结果
    }

    public long NReadLong()//读取长整型
    {
        if (leght < 1)//长度小于一说明没有信息 则跳过
        {
            index++;//索引下标加一
            return 0L;//返回零
        }

        int showIndex = 0;//声明索引下标
        int tag = mReader.ShowTag(out showIndex);//查看标记头及其索引下标（用于区分不同数据类型的头）

        if (index != showIndex || tag != 0)//索引下标不相等 或 标记头不等于零
        {
            index++;//索引下标加一
            return 0L;//返回零
        }
        mReader.MovePostion(1);//移动位置 将上述头读取掉
        int tagLen = 0;//声明标记长度
        long result = mReader.NReadLong(out tagLen);//读取长整型数字 out 读取的长度
        leght -= tagLen;//信息总量减去读取的长度
        index++;//索引下标自加1
        return result;//返回值
    }

    public string NReadString()//读取字符串
    {
        if (leght < 1)//长度小于一说明没有信息 则跳过
        {
            index++;//索引下标加一
            return null;//返回空
        }
        int showIndex = 0;//声明索引下标
        int tagLen = 0;//声明头部标记长度
        // ShowDelimiTag returns the whole field size (header plus body) and gives the body size in
        // tagLen; -1 means no delimited field can be read here.
        int result = mReader.ShowDelimiTag(out showIndex, out tagLen);//查看标记头 返回总长度 out 索引下标和正文长度

        if (result == -1)//返回-1 
        {
            index++;//索引下标自加1
            return null;//返回null
        }
        if (index != showIndex)//索引下标不相等
        {
            index++;//索引下标加一
            return null;//返回null
        }
        // The header is skipped as result - tagLen bytes. With result 6 and tagLen 4, this skips 2
        // header bytes, reads 4 body bytes, and lowers leght by 6.
        mReader.MovePostion(result - tagLen);//移动位置 将上述头读取掉
        string str = mReader.NReadString(tagLen);//读取字符串
        leght -= result;//信息总量减去头部和文本正文的长度
        index++;//索引下标自加1
        return str;//返回字符串
    }

    public long[] NReadLongS()//读取长整型数组
    {
        if (leght < 1)//长度小于一说明没有信息 则跳过
        {
            index++;//索引下标加一
            return null;//返回null
        }
        List<long> ls = new List<long>();//长整型数组
        // Collects consecutive tagged longs that share the current index, which is how a repeated
        // field is laid out. The loop stops at the first entry with another index or tag, or when
        // the budget runs out. Unlike NReadIntS and NReadBoolS, finding no entry returns an empty
        // array, not null.
        int showIndex = index;//声明索引下标并赋值index
        while (true)//开始无限循环
        {
            if (leght < 1)//长度小于1说明已读完
            {
                break;//跳出循环
            }
            int tagIndex = 0;//声明标记索引下标
            int tag = mReader.ShowTag(out tagIndex);//查看标记头及其索引下标（用于区分不同数据类型的标记头）

            if (showIndex != tagIndex || tag != 0)//索引下标不等于标记下标 或 标记头不等于零
            {
                break;//跳出循环
            }
            mReader.MovePostion(1);//移动位置 将上述头读取掉
            int tagLen = 0;//声明标记长度
            long value = mReader.NReadLong(out tagLen);//读取长整型数字 out 读取的长度
            leght -= tagLen;//减去上述读取的长度
            ls.Add(value);//添加至数组
        }
        index++;//索引下标自加1
        return ls.ToArray();//返回值
    }

    public bool[] NReadBoolS()//读取Bool数组
    {
        if (leght < 1)//长度小于一说明没有信息 则跳过
        {
            index++;//索引下标加一
            return null;//返回null
        }

        List<bool> ls = new List<bool>();//bool值数组
        int showIndex = index;//记录当前索引下标

        while (true)//开始无限循环
        {
            if (leght < 1)//读取的信息少于一说明读完了
            {
                break;//跳出循环
            }

            int tagIndex = 0;//声明标记索引下标
            int tag = mReader.ShowTag(out tagIndex);//查看标记头及其索引下标（用于区分不同数据类型的标记头）

            if (showIndex != tagIndex || tag != 0)//索引下标不等于标记下标 或 标记头不等于零
            {
                break;//跳出循环
            }

            mReader.MovePostion(1);//移动位置 将上述头读取掉
            bool value = mReader.NReadBool();//读取值
            // Each boolean entry costs a header byte plus a value byte, matching NReadBool.
            leght -= 2;//固定标记长度

            ls.Add(value);//添加至数组
        }
        index++;//索引下标自加1

        if (ls.Count <= 0)//数组的长度等于或小于0
        {
            return null;//返回null
        }
        return ls.ToArray();//返回数组
    }

    public string[] NReadStringS()//读取字符串数组
    {
        if (leght < 1)//长度小于一说明没有信息 则跳过
        {
            index++;//索引下标加一
            return null;//返回null
        }

        List<string> ls = new List<string>();//定义字符串值数组

        int showIndex = index;//索引值等于上述索引下标

        while (true)//开始无限循环
        {
            // NReadString advances index on every call, so index is put back before each try; that
            // way every entry is matched against the same field index. The first null ends the
            // list.
            index = showIndex;
            string str = NReadString();//将结果交给NReadString处理

            if (str == null)//处理结果等于null
            {
                break;//跳出循环
            }
            ls.Add(str);//添加字符串至值数组
        }
        // Leaves index exactly one past the field, no matter how many strings were read or how
        // many increments the loop made.
        index = showIndex + 1;//索引下标加一
        if (ls.Count <= 0)//数组长度等于或小于零
        {
            return null;//返回null
        }
        return ls.ToArray();//返回数组
    }

    public int[] NReadIntS()//读取Int数组
    {
        if (leght < 1)//长度小于一说明没有信息 则跳过
        {
            index++;//索引下标加一
            return null;//返回null
        }
        List<int> ls = new List<int>();//定义int数组
        // Same repeated-field scan as NReadLongS, but no matching entry gives null.
        int showIndex = index;//自定义索引下标等于上述索引下标
        while (true)//进入无限循环
        {
            if (leght < 1)//读取的信息小于一 此时读完了
            {
                break;//停止循环
            }

            int tagIndex = 0;//声明标记索引下标
            int tag = mReader.ShowTag(out tagIndex);//查看标记头及其索引下标（用于区分不同数据类型的标记头）

            if (showIndex != tagIndex || tag != 0)//索引下标不等于标记下标或标记头不等于0
            {
                break;//停止循环
            }
            mReader.MovePostion(1);//移动位置 将上述头读取掉

            int tagLen = 0;//声明标记长度
            int value = mReader.NReadInt(out tagLen);//读取Int数据
            leght -= tagLen;//信息总量减去读取的长度

            ls.Add(value);//将结果添加至数组
        }
        index++;//索引下标自加1
        if (ls.Count <= 0)//长度为零
        {
            return null;//返回null
        }
        return ls.ToArray();//返回数组
    }

    /// <summary>
    /// Reads a nested tagged object whose body bytes become a budget of their own while the
    /// object's read runs.
    /// </summary>
    public T NReadObject<T>() where  T : CPacket, new()  //读取对象
    {
        if (leght < 1)//长度小于一说明没有信息 则跳过
        {
            index++;//索引下标加一
            return default(T);//返回
        }
        int showIndex = 0;//声明索引下标
        int tagLen = 0;//声明标记长度
        int len = mReader.ShowDelimiTag(out showIndex, out tagLen);//查看标记头 返回总长度 out 索引下标和正文长度

        // Saved before the nested read, because result.read runs its own N-reads, which move index
        // from 1 upward.
        int tmpIndex = index;//临时索引量等于上述索引下标（用于恢复索引下标）

        if (index != showIndex || len == -1)//索引下标不相等 或 返回的长度为-1
        {
            index++;//索引下标加一
            return default(T);//返回
        }

        // An empty body consumes only the header and yields a default-constructed object.
        if (tagLen == 0)//正文长度为零
        {
            leght -= len;//长度量减去 上述函数返回的总长度
            mReader.MovePostion(len);//移动位置
            index++;//索引下标加一
            return new T();//返回对象
        }

        // Example: with leght 20 and a field where len is 7 and tagLen 5, the 2 header bytes are
        // skipped and result.read sees leght 5 and index 1. Afterwards leght is 13 and index is
        // tmpIndex + 1, whatever the nested reads left behind.
        int tmpLeght = leght;//临时长度量等于字节总数
        leght = tagLen;//字节总数等于上述正文长度
        index = 1;//索引下标等于1
        mReader.MovePostion(len - tagLen);//移动位置
        T result = new T();//实例化对象赋值给泛型返回值
        result.read(this);//调用实例化类的read(this)

        leght = tmpLeght - len;//字节总数为上述临时量减去总长度
        index = tmpIndex + 1;//索引下标为上述临时量加1
        return result;//返回 泛型
    }

    /// <summary>
    /// Reads a repeated object field as consecutive delimited entries that share the current index.
    /// Empty bodies are consumed here directly; others go through NReadObject, which advances
    /// index, so index is reset to tmpIndex after each entry to keep matching the same field.
    /// </summary>
    public T[] NReadObjectS<T>() where T : CPacket, new()//读取所有泛型对象
    {
        List<T> lis = new List<T>();//实例化泛型对象列表

        int tmpIndex = index;//临时索引量等于索引下标 

        int coounnt = 0;//声明长度

        while (true)//开始无限循环
        {
            // Reached when the budget is used up. Because index was reset after each entry, the
            // increment leaves it at tmpIndex + 1; no entries gives null.
            if (leght < 1)//字节总数小于一说明读完了
            {
                index++;//索引下标加一
                if (lis.Count <= 0)//泛型对象的长度为零
                {
                    return null;//返回null
                }
                return lis.ToArray();//返回泛型对象数组
            }

            int showIndex = 0;//声明索引下标
            int tagLen = 0;//声明标记长度

            int result = mReader.ShowDelimiTag(out showIndex, out tagLen);//查看标记头 返回总长度 out 索引下标和正文长度
            // Leaving here on a mismatch or -1 returns the collected array even when it is empty,
            // unlike the path where the budget is used up.
            if (index != showIndex || result == -1)//索引下标不等于记录下标 或 返回的长度为-1
            {
                break;//跳出循环
            }

            ++coounnt;

            if (tagLen == 0)//正文长度为零
            {
                mReader.MovePostion(result);//移动位置
                lis.Add(new T());//实例化类对象并将其添加至泛型对象中
                leght -= result;//长度量减去 返回的总长度
                index = tmpIndex;//索引下标等于 上述临时下标的值
            }
            else//正文长度不为零
            {
                T temp = NReadObject<T>();//交给NReadObject()读取
                index = tmpIndex;//索引下标等于临时标记
                if (temp == null)//泛型为空
                {
                    break;//跳出循环 
                }
                lis.Add(temp);//将泛型添加至列表中
            }
        }
        index = tmpIndex + 1;//索引下标为临时下标加一
        return lis.ToArray();//返回泛型数组
    }


    /// <summary>
    /// Writer side of the tagged format: the current index is passed out as the field index, then
    /// index advances so the next NWrite gets the next one.
    /// </summary>
    public void NWriteInt(int value)
    {
        mWriter.NWriteInt(value, index);
        index++;
    }

    /// <summary>
    /// Every element is written under the same field index, which is the repeated layout NReadIntS
    /// reads back. Null or empty writes nothing but still uses up the index.
    /// </summary>
    public void NWriteIntS(int[] value)
    {
        int posIndex = index;
        if (value == null || value.Length < 1)
        {
            index++;
            return;
        }
        for (int i = 0; i < value.Length; i++)
        {
            mWriter.NWriteInt(value[i], posIndex);
            index = posIndex;
        }
        index++;
    }

    public void NWriteLong(long value)
    {
        mWriter.NWriteLong(value, index);
        index++;
    }

    public void NWriteBool(bool value)
    {
        mWriter.NWriteBool(value, index);
        index++;
    }

    /// <summary>
    /// Null or empty writes nothing but consumes the index, so the reader's NReadString sees a
    /// different index at that point and returns null.
    /// </summary>
    public void NWriteString(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            index++;
            return;
        }
        mWriter.NWriteString(value, index);
        index++;
    }

    public void NWriteStringS(string[] value)
    {

    }

    public void NWriteObject(CPacket value)
    {

    }

    public void NWriteObjectS(CPacket[] value)
    {

    }
    #endregion
}


/// <summary>
/// Base value type with read and write hooks that do nothing until a subclass overrides them. Clone
/// uses MemberwiseClone, so reference-type fields are shared with the copy.
/// </summary>
public class CValue : ICloneable, IReadable
{
    public object Clone()
    {
        return MemberwiseClone();
    }
    public virtual void read(ByteBuf buf)
    {
    }
    public virtual void write(ByteBuf buf)
    {
    }
}
/// <summary>
/// Event name constants; each string value is spelled exactly like its field name.
/// </summary>
public class NetSendCenter
{
    public static string OnCanShoot = "OnCanShoot";
    public static string OnOvertime = "OnOvertime";
    public static string OnShowEnd = "OnShowEnd";
    public static string OnResetTime = "OnResetTime";
    public static string OnHoldTimeCheck = "OnHoldTimeCheck";
    public static string OnScore = "OnScore";
    public static string OnResetPalyerPos = "OnResetPalyerPos";
    public static string OnShowGoal = "OnShowGoal";
    public static string OnGameInit = "OnGameInit";
    public static string OnWaitStartGame = "OnWaitStartGame";
    public static string OnShowStart = "OnShowStart";
    public static string OnStartBallHeiht = "OnStartBallHeiht";
    public static string OnGameContinueGame = "OnGameContinueGame";
    public static string OnCallEffect = "OnCallEffect";
    public static string OnWithBallPlayerId = "OnWithBallPlayerId";
    public static string OnAssistant = "OnAssistant";
    public static string OnTarget = "OnTarget";
    public static string OnServerAction = "OnServerAction";
    public static string OnState = "OnState";
    public static string OnActionState = "OnActionState";
    public static string OnGetSpeeds = "OnGetSpeeds";
    public static string OnRoleDataChange = "OnRoleDataChange";
    public static string OnRoleAnimationDataChange = "OnRoleAnimationDataChange";
    public static string OnAddBuff = "OnAddBuff";
    public static string OnPosition = "OnPosition";
    public static string OnStartMove = "OnStartMove";
    public static string OnPlayerJoinRoomSuccessful = "OnPlayerJoinRoomSuccessful";
    public static string OnGamePlayerJoin = "OnGamePlayerJoin";
    public static string OnInRoomPlayerData = "OnInRoomPlayerData";
    public static string RealAI = "RealAI";
    public static string OnReSpeeds = "OnReSpeeds";
    public static string OnDamage = "OnDamage";
    public static string OnUseSkill = "OnUseSkill";
    public static string OnCreateEffect = "OnCreateEffect";
    public static string OnAddAutoRemove = "OnAddAutoRemove";
    public static string OnDestroyEffect = "OnDestroyEffect";
    public static string OnTakeBall = "OnTakeBall";
    public static string OnSkillStatistics = "OnSkillStatistics";
    public static string OnSendData = "OnSendData";
    public static string OnBallPosCheck = "OnBallPosCheck";
    public static string AskHostState = "AskHostState";
    public static string OnSendBasketBallManagerData = "OnSendBasketBallManagerData";
    public static string OnReleaseBall = "OnReleaseBall";

    public static string OnSurrender = "OnSurrender";
    public static string OnCountNum = "OnCountNum";
    public static string OnShowSurrender = "OnShowSurrender";
    public static string OnNotifyShowAI = "OnNotifyShowAI";

    public static string OnEnterGame="OnEnterGame";
    public static string OnPlayerJoinRoom = "OnPlayerJoinRoom";

    public static string OnMoveBall = "OnMoveBall";

    public static string OnMoveBallTarget = "OnMoveBallTarget";

    public static string OnSendStatisticsData = "OnSendStatisticsData";

    public static string OnContinueVo = "OnContinueVo";
    public static string OnAddShoot = "OnAddShoot";
    public static string OnAddGoal = "OnAddGoal";
    public static string OnAddRebound = "OnAddRebound";
    public static string OnAddAssist = "OnAddAssist";
    public static string OnAddSteal = "OnAddSteal";
    public static string OnAddBlockShot = "OnAddBlockShot";
    public static string OnAddPickUp = "OnAddPickUp";
    public static string OnAddShootMiss = "OnAddShootMiss";
    public static string OnCallActionEffect = "OnCallActionEffect";
    /// <summary>
    /// Guard so that RegisterAllSendNames fills _nameList only once; later calls return
    /// immediately.
    /// </summary>
    static bool _hasRegisted = false;
    /// <summary>
    /// Filled only by RegisterAllSendNames; until then FindNameByHash finds nothing and Contain
    /// returns false.
    /// </summary>
    static List<NetSendName> _nameList = new List<NetSendName>();
    /// <summary>
    /// Must run before the lookups below. Each entry stores a name constant together with its hash.
    /// </summary>
    public static void RegisterAllSendNames()
    {
        if (_hasRegisted) { return; }
        _hasRegisted = true;
        _nameList.Add(new NetSendName(OnCanShoot));
        _nameList.Add(new NetSendName(OnOvertime));
        _nameList.Add(new NetSendName(OnShowEnd));
        _nameList.Add(new NetSendName(OnResetTime));
        _nameList.Add(new NetSendName(OnHoldTimeCheck));
        _nameList.Add(new NetSendName(OnScore));
        _nameList.Add(new NetSendName(OnResetPalyerPos));
        _nameList.Add(new NetSendName(OnShowGoal));
        _nameList.Add(new NetSendName(OnGameInit));
        _nameList.Add(new NetSendName(OnWaitStartGame));
        _nameList.Add(new NetSendName(OnShowStart));
        _nameList.Add(new NetSendName(OnStartBallHeiht));
        _nameList.Add(new NetSendName(OnGameContinueGame));
        _nameList.Add(new NetSendName(OnCallEffect));
        _nameList.Add(new NetSendName(OnWithBallPlayerId));
        _nameList.Add(new NetSendName(OnAssistant));
        _nameList.Add(new NetSendName(OnTarget));
        _nameList.Add(new NetSendName(OnServerAction));
        _nameList.Add(new NetSendName(OnState));
        _nameList.Add(new NetSendName(OnActionState));
        _nameList.Add(new NetSendName(OnGetSpeeds));
        _nameList.Add(new NetSendName(OnRoleDataChange));
        _nameList.Add(new NetSendName(OnRoleAnimationDataChange));
        _nameList.Add(new NetSendName(OnAddBuff));
        _nameList.Add(new NetSendName(OnPosition));
        _nameList.Add(new NetSendName(OnStartMove));
        _nameList.Add(new NetSendName(OnPlayerJoinRoomSuccessful));
        _nameList.Add(new NetSendName(OnGamePlayerJoin));
        _nameList.Add(new NetSendName(OnInRoomPlayerData));
        _nameList.Add(new NetSendName(RealAI));
        _nameList.Add(new NetSendName(OnReSpeeds));
        _nameList.Add(new NetSendName(OnDamage));
        _nameList.Add(new NetSendName(OnUseSkill));
        _nameList.Add(new NetSendName(OnCreateEffect));
        _nameList.Add(new NetSendName(OnAddAutoRemove));
        _nameList.Add(new NetSendName(OnDestroyEffect));
        _nameList.Add(new NetSendName(OnTakeBall));
        _nameList.Add(new NetSendName(OnSkillStatistics));
        _nameList.Add(new NetSendName(OnSendData));
        _nameList.Add(new NetSendName(OnBallPosCheck));
        _nameList.Add(new NetSendName(AskHostState));
        _nameList.Add(new NetSendName(OnSendBasketBallManagerData));
        _nameList.Add(new NetSendName(OnReleaseBall));

        _nameList.Add(new NetSendName(OnSurrender));
        _nameList.Add(new NetSendName(OnCountNum));
        _nameList.Add(new NetSendName(OnShowSurrender));
        _nameList.Add(new NetSendName(OnNotifyShowAI));
        _nameList.Add(new NetSendName(OnEnterGame));
        _nameList.Add(new NetSendName(OnPlayerJoinRoom));
        _nameList.Add(new NetSendName(OnMoveBall));
        _nameList.Add(new NetSendName(OnMoveBallTarget));
        _nameList.Add(new NetSendName(OnSendStatisticsData));
        _nameList.Add(new NetSendName(OnContinueVo));

        _nameList.Add(new NetSendName(OnAddShoot));
        _nameList.Add(new NetSendName(OnAddGoal));
        _nameList.Add(new NetSendName(OnAddRebound));
        _nameList.Add(new NetSendName(OnAddAssist));
        _nameList.Add(new NetSendName(OnAddSteal));
        _nameList.Add(new NetSendName(OnAddBlockShot));
        _nameList.Add(new NetSendName(OnAddPickUp));
        _nameList.Add(new NetSendName(OnAddShootMiss));
        _nameList.Add(new NetSendName(OnCallActionEffect));
    }
    /// <summary>
    /// Linear scan that returns the first registered name whose hash matches. Two names with equal
    /// hashes would resolve to the earlier one, and an unknown hash yields the fixed fallback text
    /// rather than null.
    /// </summary>
    public static string FindNameByHash(int hash)
    {
        for (int i = 0; i < _nameList.Count; ++i)
        {
            var name = _nameList[i];
            if (name.SendHash == hash)
                return name.SendName;
        }
        return "unregister function hash";
    }
    /// <summary>
    /// Compares hashes, not strings, so any string whose GetHashCode equals a registered hash
    /// counts as contained. rfcName's hash is recomputed on every pass of the loop.
    /// </summary>
    public static bool Contain(string rfcName)
    {
        for (int i = 0; i < _nameList.Count; ++i)
        {
            if (_nameList[i].SendHash == rfcName.GetHashCode())
                return true;
        }
        return false;
    }
}
/// <summary>
/// Pairs a name with its hash, computed once at construction with string.GetHashCode.
/// </summary>
public class NetSendName
{
    public string SendName;
    public int SendHash;
    public NetSendName(string name)
    {
        SendName = name;
        SendHash = name.GetHashCode();
    }
}
/// <summary>
/// RC4 stream transform with a key held in the class; all of its state lives in static fields.
/// </summary>
class PacketCoder
{
    static int MAX_LEN = 256;
    /// <summary>
    /// Key bytes, repeated across the schedule by taking index modulo _keyLen.
    /// </summary>
    static byte[] _key = new byte[MAX_LEN];
    /// <summary>
    /// Permutation of 0 to 255 built by init and copied fresh for each EncodeRc4 call.
    /// </summary>
    static byte[] _box = new byte[MAX_LEN];
 
    static int _keyLen = 1;

    static string g_chSecretKey = "PACKET_SECRET_KEY_PLACEHOLDER";
    

    /// <summary>
    /// RC4 key schedule: _box starts as the identity, then each slot i is swapped with slot j,
    /// which accumulates _box[i] and the key byte at i. On the first step _box[0] is 0, so j
    /// becomes tmp[0], the first key byte.
    /// </summary>
    public static void init()
    {
        _keyLen = g_chSecretKey.Length;
        Encoding.Default.GetBytes(g_chSecretKey).CopyTo(_key, 0);
        byte[] tmp = new byte[MAX_LEN];
        for (int i = 0; i < MAX_LEN; i++)
        {
            _box[i] = (byte)i;
            tmp[i] = _key[i % _keyLen];
        }

        byte _swap = 0;
        for (int i = 0, j = 0; i < MAX_LEN; i++)
        {
            j = (j + _box[i] + tmp[i]) % MAX_LEN;
            _swap = _box[i];
            _box[i] = _box[j];
            _box[j] = _swap;
        }
    }

    /// <summary>
    /// Each call starts from a copy of _box, so every call yields the same keystream from its
    /// start, and two calls over the same data cancel out. For the first byte, i becomes 1 and j
    /// becomes m_box[1]; the two slots swap, and data[0] is XORed with m_box[(m_box[1] + m_box[j])
    /// % 256].
    /// </summary>
    public static void EncodeRc4(byte[] data, int len)
    {
        byte[] m_box = new byte[MAX_LEN];
        _box.CopyTo(m_box, 0);
        int i = 0, j = 0, t = 0;
        UInt32 k = 0;

        for (k = 0; k < len; k++)
        {
            i = (i + 1) % MAX_LEN;
            j = (j + m_box[i]) % MAX_LEN;
            byte temp = m_box[i];
            m_box[i] = m_box[j];
            m_box[j] = temp;
            t = (m_box[i] + m_box[j]) % MAX_LEN;
            data[k] = (byte)(data[k] ^ m_box[t]);
        }
    }

    /// <summary>
    /// Rebuilds the schedule on every call, then transforms only the nLen bytes starting at
    /// startIndex through a temporary copy, leaving the rest of the array untouched.
    /// </summary>
    static void Endecode(ref byte[] data, int startIndex, int nLen, bool enc)
    {
        init();
        if (nLen <= 0) return;
        byte[] out_data = new byte[nLen];
        Array.Copy(data, startIndex, out_data, 0, nLen);
        EncodeRc4(out_data, nLen);
        Array.Copy(out_data, 0, data, startIndex, nLen);
    }

    public static void DES_ecb_encrypt_Api(System.IntPtr data, int nLen, bool enc)
    {
    }

    /// <summary>
    /// Encode and Decode are the same operation, because XORing with the same keystream twice
    /// restores the input; Decode over a range Encode produced gives back the original bytes.
    /// </summary>
    public static void Encode(ref byte[] data, int startIndex, int nLen)
    {
        Endecode(ref data, startIndex, nLen, true);
    }

    public static void Decode(ref byte[] data, int startIndex, int nLen)
    {
        Endecode(ref data, startIndex, nLen, false);
    }
}
