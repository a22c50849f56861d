/*
 * Exercises the ByteBuf readers for strings, bools, longs and ints, their array forms, and nested
 * CPacket objects. The constructor sets both the command and the subcommand to 1.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class TestProtobuf : CPacket
    {
        public string test0;
        public bool test1;
        public long test2;
        public int test3;
        public int[] test4;
        public long[] test5;
        public bool[] test6;
        public string[] test7;
        public CPacket test8;
        public CPacket[] test9;
        public override void read(ByteBuf buf)
        {
            test0 = buf.NReadString();
            test1 = buf.NReadBool();
            test2 = buf.NReadLong();
            test3 = buf.NReadInt();
            test4 = buf.NReadIntS();
            test5 = buf.NReadLongS();
            test6 = buf.NReadBoolS();
            test7 = buf.NReadStringS();
            test8 = buf.NReadObject<CPacket>();
            test9 = buf.NReadObjectS<CPacket>();
        }
        /// <summary>
        /// Writes only the four scalars test0 through test3. The arrays and nested packets are read
        /// here but never written by this class.
        /// </summary>
        public override void write(ByteBuf buf)
        {
            buf.NWriteString(test0);
            buf.NWriteBool(test1);
            buf.NWriteLong(test2);
            buf.NWriteInt(test3);
        }
        public TestProtobuf()
        {
            cmd = 0x1;
            subcmd = 0x1;
        }
    }
}
