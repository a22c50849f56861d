/*
 * Decodes a chow notice in a fixed order: a nested PBTriple base_info, then the operation_list
 * codes, then the discard_to_ready_hand list.
 */
using Assets.Scripts.NetWork.Common;
using XLua;

namespace Assets.Scripts.NetWork.ERMJ
{
    public class PBChowCard : CPacket
    {
        [XLua.BlackList]
        [HotFix]
        public override void read(ByteBuf buf)
        {
            this.base_info = buf.NReadObject<PBTriple>();
            this.operation_list = buf.NReadIntS();
            this.discard_to_ready_hand = buf.NReadIntS();
        }

        public PBTriple base_info;

        public int[] operation_list;

        public int[] discard_to_ready_hand;
    }
}
