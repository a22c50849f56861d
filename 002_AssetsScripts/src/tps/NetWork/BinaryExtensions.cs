/*
 * Extension methods for BinaryWriter and BinaryReader that move an object array as an Int32 count
 * followed by each element, with element encoding left to Serialization. Reading checks the count
 * before allocating. Each returned array is newly allocated, and it is also stored in mTemp under
 * its length cast to byte, replacing any earlier array stored under that key.
 */
using System.IO;
using System.Collections.Generic;
namespace tps.NetWork
{
    public static class BinaryExtensions
    {
        /// <summary>
        /// Keyed by length truncated to a byte, so lengths 1 and 257 share one slot.
        /// </summary>
        private static Dictionary<byte, object[]> mTemp = new Dictionary<byte, object[]>();
        static object[] GetTempBuffer(int count)
        {
            var b = new object[count];
            mTemp[(byte)count] = b;
            return b;
        }

        /// <summary>
        /// Rejects negative counts and, when the stream can seek, counts larger than the bytes
        /// left. Example: with 10 bytes left, a count of 11 throws.
        /// </summary>
        static int CheckCount(BinaryReader reader, int count)
        {
            if (count < 0)
            {
                throw new InvalidDataException("Invalid array size: " + count);
            }
            var stream = reader.BaseStream;
            if (stream.CanSeek && count > stream.Length - stream.Position)
            {
                throw new InvalidDataException("Array size exceeds remaining data: " + count);
            }
            return count;
        }
          
        /// <summary>
        /// write data array. should be in the form of: size, data0, data1....
        /// </summary>
        /// <param name="objs"></param>
        public static void WriteArray(this BinaryWriter bw, params object[] objs)
        {
            Serialization.WriteInt(bw, objs.Length);
            if (objs.Length == 0) return;
            for (var i = 0; i < objs.Length; i++)
            {
                Serialization.WriteObject(bw, objs[i]);
            }
        }

        /// <summary>
        /// read a package. the first element represents size
        /// </summary>
        /// <returns></returns>
        public static object[] ReadArray(this BinaryReader reader)
        {
            var count = CheckCount(reader, Serialization.ReadInt(reader));
            // A zero count yields null rather than an empty array, so an empty array written by
            // WriteArray reads back as null.
            if (count == 0)
            {
                return null;
            }
            var buffer = GetTempBuffer(count);
            for (var i = 0; i < count; i++)
            {
                buffer[i] = Serialization.ReadObject(reader);
            }

            return buffer;
        }

        /// <summary>
        /// read a package. the first element represents size
        /// </summary>
        /// <returns></returns>
        public static object[] ReadArray(this BinaryReader reader, object obj)
        {
            // Slot 0 is reserved for obj, so a stored count of 3 gives a 4-element array, and a
            // zero count returns an array holding just obj.
            var count = CheckCount(reader, Serialization.ReadInt(reader)) + 1;
            var buffer = GetTempBuffer(count);
            buffer[0] = obj;

            for (var i = 1; i < count; i++)
            {
                buffer[i] = Serialization.ReadObject(reader);
            }

            return buffer;
        }

        /// <summary>
        /// Same shape as ReadArray(reader, obj) but built from objs already in memory: obj first,
        /// then objs in order.
        /// </summary>
        public static object[] CombineArrays(object obj, params object[] objs)
        {
            var count = objs.Length;
            var buffer = GetTempBuffer(count + 1);
            buffer[0] = obj;
            for (var i = 0; i < count; i++)
            {
                buffer[i + 1] = objs[i];
            }
            return buffer;
        }
    }
}
