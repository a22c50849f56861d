/*
 * Decodes a drawn-game notice: one nested PBMJOtherCard carrying a seat's hand and melds, followed
 * by the coutdown int.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using XLua;

namespace Assets.Scripts.NetWork.ERMJ
{
    public class PBDrawGame : CPacket
    {
        [XLua.BlackList]
        [HotFix]
        public override void read(ByteBuf buf)
        {
            this.other_card = buf.NReadObject<PBMJOtherCard>();
            this.coutdown = buf.NReadInt();
        }

        public PBMJOtherCard other_card;

        public int coutdown;
    }
}
