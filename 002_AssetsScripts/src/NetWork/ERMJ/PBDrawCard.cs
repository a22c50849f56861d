/*
 * Decodes a drawn-card event: pos, the card, the operation_list and discard_to_ready_hand arrays,
 * and a normal_draw flag.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using XLua;

namespace Assets.Scripts.NetWork.ERMJ
{
    public class PBDrawCard : CPacket
    {
        [XLua.BlackList]
        [HotFix]
        public override void read(ByteBuf buf)
        {
            this.pos = buf.NReadInt();
            this.card = buf.NReadInt();
            this.operation_list = buf.NReadIntS();
            this.discard_to_ready_hand = buf.NReadIntS();
            // The bool comes last on the wire, so it can only be read after both arrays have been
            // consumed.
            this.normal_draw = buf.NReadBool();
        }

        public int pos;

        public int card;

        public int[] operation_list;

        public int[] discard_to_ready_hand;

        public bool normal_draw;
    }
}
