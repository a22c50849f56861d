/*
 * Decodes a round-start packet: dice, banker_pos, the hand_card and flower_card lists,
 * current_rounds, player profiles, the operation_list and discard_to_ready_hand arrays, and
 * card_num.
 */
using System.Runtime.CompilerServices;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.SDModel;
using UnityEngine;
using XLua;

namespace Assets.Scripts.NetWork.ERMJ
{
    public class PBMJStart : CPacket
    {
        [XLua.BlackList]
        [HotFix]
        public override void read(ByteBuf buf)
        {
            this.dice = buf.NReadObject<PBPairInt>();
            this.banker_pos = buf.NReadInt();
            this.hand_card = buf.NReadIntS();
            this.flower_card = buf.NReadIntS();
            this.current_rounds = buf.NReadInt();
            // Player profiles sit in the middle of the packet, so the three reads after them
            // depend on PlayerBase consuming exactly its own bytes.
            this.player_info_list = buf.NReadObjectS<PlayerBase>();
            this.operation_list = buf.NReadIntS();
            this.discard_to_ready_hand = buf.NReadIntS();
            this.card_num = buf.NReadInt();
        }

        public PBPairInt dice;

        public int banker_pos;

        public int[] hand_card;

        public int[] flower_card;

        public int current_rounds;

        public PlayerBase[] player_info_list;

        public int[] operation_list;

        public int[] discard_to_ready_hand;

        public int card_num;
    }
}
