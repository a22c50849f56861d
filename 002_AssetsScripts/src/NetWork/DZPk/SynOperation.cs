/*
 * Decodes an operation result under command code 34001: player_state, value, lottery, pos and the
 * pool array, read in that order.
 */
using System.Runtime.CompilerServices;
using XLua;

namespace Assets.Scripts.NetWork.DZPk
{
    public class SynOperation : CPacket
    {
        public int player_state;

        public long value;

        public long lottery;

        public long pos;

        public long[] pool;

        public SynOperation()
        {
            cmd = 34001;
        }

        [HotFix] 
        public override void read(ByteBuf buf)
        {
            player_state = buf.NReadInt();
            value = buf.NReadLong();
            lottery = buf.NReadLong();
            // pos is read with NReadLong rather than NReadInt, so its width on the wire must match
            // what the sender writes.
            pos = buf.NReadLong();
            pool = buf.NReadLongS();
        }

        [HotFix] 
        public override void write(ByteBuf buf)
        {
        }
    }
}
