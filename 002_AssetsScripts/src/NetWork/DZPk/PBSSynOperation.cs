/*
 * Decodes an operation update of five values (now, second, the operation codes, followgold and
 * addgold) from a ByteBuf in fixed wire order under command code 34006. write adds nothing to the
 * buffer.
 */
using System.Runtime.CompilerServices;
using XLua;

namespace Assets.Scripts.NetWork.DZPk
{
    public class PBSSynOperation : CPacket
    {
        public long now;

        public int second;

        public int[] operation;

        public long followgold;

        public long addgold;

        public PBSSynOperation()
        {
            cmd = 34006;
        }

        [HotFix]
        public override void read(ByteBuf buf)
        {
            now = buf.NReadLong();
            second = buf.NReadInt();
            operation = buf.NReadIntS();
            followgold = buf.NReadLong();
            addgold = buf.NReadLong();
        }

        [HotFix]
        public override void write(ByteBuf buf)
        {
        }
    }
}
