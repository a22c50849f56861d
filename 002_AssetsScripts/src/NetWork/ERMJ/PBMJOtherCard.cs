/*
 * Decodes pos, the hand_card list, the meld array and the ready_cards pairs. PBDrawGame and PBWin
 * both read it as a nested object, so its field order is shared by both of their layouts.
 */
using System.Runtime.CompilerServices;
using Assets.Scripts.NetWork.Common;
using UnityEngine;
using XLua;

namespace Assets.Scripts.NetWork.ERMJ
{
    public class PBMJOtherCard : CPacket
    {
        [XLua.BlackList]
        [HotFix]
        public override void read(ByteBuf buf)
        {
            this.pos = buf.NReadInt();
            this.hand_card = buf.NReadIntS();
            this.meld = buf.NReadObjectS<PBMeld>();
            this.ready_cards = buf.NReadObject<PBPairList>();
        }

        public int pos;

        public int[] hand_card;

        public PBMeld[] meld;

        public PBPairList ready_cards;
    }
}
