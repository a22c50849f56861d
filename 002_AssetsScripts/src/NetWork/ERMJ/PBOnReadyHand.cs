/*
 * Decodes a ready-hand notice: the drop_card int, a PBPairList of ready_cards and the win_times
 * int, read in that order.
 */
using Assets.Scripts.NetWork.Common;
using XLua;

namespace Assets.Scripts.NetWork.ERMJ
{
    public class PBOnReadyHand : CPacket
    {
        [XLua.BlackList]
        [HotFix]
        public override void read(ByteBuf buf)
        {
            this.drop_card = buf.NReadInt();
            this.ready_cards = buf.NReadObject<PBPairList>();
            this.win_times = buf.NReadInt();
        }

        public int drop_card;

        public PBPairList ready_cards;

        public int win_times;
    }
}
