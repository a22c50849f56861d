/*
 * Decodes a single int array named list, and nothing else is read.
 */
using XLua;

namespace Assets.Scripts.NetWork.ERMJ
{
    public class PBOperation : CPacket
    {
        [XLua.BlackList]
        [HotFix]
        public override void read(ByteBuf buf)
        {
            this.list = buf.NReadIntS();
        }

        public int[] list;
    }
}
