/*
 * Decodes a round's result message. PBNiu100Result reads its result items, the settlement block
 * and two arrays of int pairs. Each PBNiuNiuResultItem decodes itself as a card value array, a
 * result int and an int pair.
 */
using Assets.Scripts.NetWork.Common;
namespace Assets.Scripts.NetWork.BRNN
{
    public class PBNiu100Result : CPacket
    {
        // 搓牛结果
        public PBNiuNiuResultItem[] result_list;
        // 结算分金信息
        public PBCalcInfoBase calc_base;
        // 玩家在每个位置的输赢情况
        public PBPairInt[] self_pos_gain_lose;
        // 庄家的输赢情况
        public PBPairInt[] banker_gain_lose;

        public override void read(ByteBuf buf)
        {
            result_list = buf.NReadObjectS<PBNiuNiuResultItem>();
            calc_base = buf.NReadObject<PBCalcInfoBase>();
            self_pos_gain_lose = buf.NReadObjectS<PBPairInt>();
            banker_gain_lose = buf.NReadObjectS<PBPairInt>();
        }

        public PBNiu100Result()
        {
        }
    }

    public class PBNiuNiuResultItem : CPacket
    {
        public int[] poker_value;
        public int niu_result;
        public PBPairInt niu_card;

        public override void read(ByteBuf buf)
        {
            // The card values are an array, so their encoded length decides where niu_result
            // begins.
            poker_value = buf.NReadIntS();
            niu_result = buf.NReadInt();
            niu_card = buf.NReadObject<PBPairInt>();
        }

        public PBNiuNiuResultItem()
        {
        }
    }
}
