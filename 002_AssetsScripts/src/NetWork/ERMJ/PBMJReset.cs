/*
 * Decodes a full table snapshot: player profiles, desk entries, banker_pos, dice, current_turn,
 * rounds, pi_list and joker_list, current_state, pending operation codes, discard_to_ready_hand,
 * last_discard_pos, card_num and times_info. Nested PBMJDeskInfo entries follow their own field
 * order inside this single pass, so the whole packet must be read strictly front to back.
 */
using System.Runtime.CompilerServices;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.SDModel;
using UnityEngine;
using XLua;

namespace Assets.Scripts.NetWork.ERMJ
{
    public class PBMJReset : CPacket
    {
        [XLua.BlackList]
        [HotFix]
        public override void read(ByteBuf buf)
        {
            this.player_info_list = buf.NReadObjectS<PlayerBase>();
            // The player and desk arrays are read independently, and their lengths are not
            // compared here.
            this.desk_info_list = buf.NReadObjectS<PBMJDeskInfo>();
            this.banker_pos = buf.NReadInt();
            this.dice = buf.NReadObject<PBPairInt>();
            this.current_turn = buf.NReadInt();
            this.rounds = buf.NReadInt();
            this.pi_list = buf.NReadIntS();
            this.joker_list = buf.NReadIntS();
            this.current_state = buf.NReadInt();
            this.operation_list = buf.NReadIntS();
            this.discard_to_ready_hand = buf.NReadIntS();
            this.last_discard_pos = buf.NReadInt();
            this.card_num = buf.NReadInt();
            this.times_info = buf.NReadObject<PBPairList>();
        }

        public PlayerBase[] player_info_list;

        public PBMJDeskInfo[] desk_info_list;

        public int banker_pos;

        public PBPairInt dice;

        public int current_turn;

        public int rounds;

        public int[] pi_list;

        public int[] joker_list;

        public int current_state;

        public int[] operation_list;

        public int[] discard_to_ready_hand;

        public int last_discard_pos;

        public int card_num;

        public PBPairList times_info;
    }
}
