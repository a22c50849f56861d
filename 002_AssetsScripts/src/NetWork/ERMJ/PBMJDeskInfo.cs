/*
 * Decodes one seat's table state: pos, hand_cards, melds, hua_cards, out_cards, the ready_hand
 * flag, win_cards, the ready and tuoguan flags, the ready_cards pairs and playerId. PBMJReset
 * reads an array of these objects, so this read order is also part of that larger packet's layout.
 */
using System.Runtime.CompilerServices;
using Assets.Scripts.NetWork.Common;
using UnityEngine;
using XLua;

namespace Assets.Scripts.NetWork.ERMJ
{
    public class PBMJDeskInfo : CPacket
    {
        [XLua.BlackList]
        [HotFix]
        public override void read(ByteBuf buf)
        {
            this.pos = buf.NReadInt();
            this.hand_cards = buf.NReadIntS();
            this.melds = buf.NReadObjectS<PBMeld>();
            this.hua_cards = buf.NReadIntS();
            this.out_cards = buf.NReadIntS();
            this.ready_hand = buf.NReadBool();
            this.win_cards = buf.NReadIntS();
            this.ready = buf.NReadBool();
            this.tuoguan = buf.NReadBool();
            this.ready_cards = buf.NReadObject<PBPairList>();
            // playerId is read last, so any field added ahead of it moves the bytes it is read
            // from.
            this.playerId = buf.NReadLong();
        }

        public int pos;

        public int[] hand_cards;

        public PBMeld[] melds;

        public int[] hua_cards;

        public int[] out_cards;

        public bool ready_hand;

        public int[] win_cards;

        public bool ready;

        public bool tuoguan;

        public PBPairList ready_cards;

        public long playerId;
    }
}
