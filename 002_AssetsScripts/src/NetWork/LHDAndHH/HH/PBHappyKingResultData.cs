/*
 * Decodes a result packet into an int array of card values followed by one int pair, read from the
 * buffer in that fixed order.
 */
using Assets.Scripts.NetWork.Common;

namespace Assets.Scripts.NetWork.LHDAndHH.HH
{
    public class PBHappyKingResultData : CPacket
    {
        public int[] poker_value;
        public PBPairInt niu_card;

        public override void read(ByteBuf buf)
        {
            poker_value = buf.NReadIntS();
            niu_card = buf.NReadObject<PBPairInt>();
        }

        public override void write(ByteBuf buf)
        {
        }

        public PBHappyKingResultData()
        {
        }
    }
}
