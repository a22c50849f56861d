/*
 * Decodes a win result: calc pairs, pos, win_card, after_calc pairs, win_type_list, win_way,
 * win_melds, ready_time, a nested PBMJOtherCard and win_times.
 */
using Assets.Scripts.NetWork.Common;
using XLua;

namespace Assets.Scripts.NetWork.ERMJ
{
    public class PBWin : CPacket
    {
        [XLua.BlackList]
        [HotFix]
        public override void read(ByteBuf buf)
        {
            this.calc = buf.NReadObject<PBPairList>();
            this.pos = buf.NReadInt();
            this.win_card = buf.NReadInt();
            // after_calc is read here as an array of PBPairInt, whereas PBKongCard reads a field
            // of the same name as a single PBPairList, so the two shapes differ on the wire.
            this.after_calc = buf.NReadObjectS<PBPairInt>();
            this.win_type_list = buf.NReadIntS();
            this.win_way = buf.NReadInt();
            this.win_melds = buf.NReadObjectS<PBMeld>();
            this.ready_time = buf.NReadInt();
            this.other_card = buf.NReadObject<PBMJOtherCard>();
            this.win_times = buf.NReadInt();
        }

        public PBPairList calc;

        public int pos;

        public int win_card;

        public PBPairInt[] after_calc;

        public int[] win_type_list;

        public int win_way;

        public PBMeld[] win_melds;

        public int ready_time;

        public PBMJOtherCard other_card;

        public int win_times;
    }
}
