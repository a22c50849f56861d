/*
 * Header packet with cmd and subcmd 0 that reads its size and data type as two ints and writes
 * nothing.
 */
using XLua;

namespace Assets.Scripts
{
    public class AssistantHead : CPacket
    {
        public int uSize;
        public int bDataType;
        public AssistantHead()
        {
            cmd = 0;
            subcmd = 0;
        }
        public override void read(ByteBuf buf)
        {
            uSize = buf.readInt();
            bDataType = buf.readInt();
        }
        public override void write(ByteBuf buf)
        {
        }
    }
}
