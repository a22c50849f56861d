/*
 * Decodes a pong event: a PBPairInt base_info, then the operation_list and discard_to_ready_hand
 * arrays. Here base_info is a pair, not the PBTriple read by PBChowCard and PBKongCard.
 */
using Assets.Scripts.NetWork.Common;
using XLua;

namespace Assets.Scripts.NetWork.ERMJ
{
    public class PBPongCard : CPacket
    {
        [XLua.BlackList]
        [HotFix]
        public override void read(ByteBuf buf)
        {
            this.base_info = buf.NReadObject<PBPairInt>();
            this.operation_list = buf.NReadIntS();
            this.discard_to_ready_hand = buf.NReadIntS();
        }

        public PBPairInt base_info;

        public int[] operation_list;

        public int[] discard_to_ready_hand;
    }
}
