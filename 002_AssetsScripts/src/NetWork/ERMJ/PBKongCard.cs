/*
 * Decodes a kong event: a PBTriple base_info, two PBPairList values calc and after_calc, then the
 * operation_list and discard_to_ready_hand arrays.
 */
using Assets.Scripts.NetWork.Common;
using XLua;

namespace Assets.Scripts.NetWork.ERMJ
{
    public class PBKongCard : CPacket
    {
        [XLua.BlackList]
        [HotFix]
        public override void read(ByteBuf buf)
        {
            this.base_info = buf.NReadObject<PBTriple>();
            // calc and after_calc share a type but are separate entries on the wire, so their read
            // order decides which value lands in each field.
            this.calc = buf.NReadObject<PBPairList>();
            this.after_calc = buf.NReadObject<PBPairList>();
            this.operation_list = buf.NReadIntS();
            this.discard_to_ready_hand = buf.NReadIntS();
        }

        public PBTriple base_info;

        public PBPairList calc;

        public PBPairList after_calc;

        public int[] operation_list;

        public int[] discard_to_ready_hand;
    }
}
