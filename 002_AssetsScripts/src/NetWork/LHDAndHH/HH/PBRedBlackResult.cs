/*
 * Decodes a round result under command code 30315: an array of PBHappyKingResultData, a nested
 * PBCalcInfoBase and the win_lose int, read in that order. read and write can both be hot-fixed
 * and are kept out of the Lua bindings, and write adds nothing.
 */
using Assets.Scripts.NetWork.Common;
using XLua;

namespace Assets.Scripts.NetWork.LHDAndHH.HH
{
    public class PBRedBlackResult : CPacket
    {
        public PBHappyKingResultData[] result_list;

        public PBCalcInfoBase calc_base;

        public int win_lose;

        public PBRedBlackResult()
        {
            cmd = 30315;
        }

        [HotFix]
        [XLua.BlackList]
        public override void read(ByteBuf buf)
        {
            result_list = buf.NReadObjectS<PBHappyKingResultData>();
            calc_base = buf.NReadObject<PBCalcInfoBase>();
            win_lose = buf.NReadInt();
        }

        [HotFix]
        [XLua.BlackList]
        public override void write(ByteBuf buf)
        {
        }
    }
}
