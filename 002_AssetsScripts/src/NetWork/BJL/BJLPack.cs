/*
 * Defines the message classes for this game's rooms, desks, bets and results, each a CPacket whose
 * read override pulls its fields from a ByteBuf in declaration order. Larger messages are built by
 * nesting. A room list holds PBBjlRoom entries. Rooms, desks and results hold ChipInfo arrays. A
 * result also holds PBBjlCard entries, each with a PBTriple, and several messages carry PlayerBase
 * arrays from the SDModel namespace. PBBjlChip is the only class here that also writes itself, and
 * it writes the same three ints it reads, in the same order.
 */
using System;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.SDModel;
namespace Assets.Scripts.NetWork.BJL
{
    public class PBEnterBjlRs : CPacket
    {
        public int type;
        /* 牌桌id */
        public int deskId;

        /// <summary>
        /// Each NRead call takes the next value from buf, so the order of these lines is the wire
        /// layout; swapping two reads would misassign both and shift every later field.
        /// </summary>
        public override void read(ByteBuf buf)
        {
            type = buf.NReadInt();
            deskId = buf.NReadInt();
        }

        public PBEnterBjlRs()
        {
        }
    }

    public class PBBjlRoom : CPacket
    {
        public int roomId;
        public int[] history;
        public int time;
        public string limitRed;
        public ChipInfo[] chipInfo;
        public PlayerBase[] player_list;

        public override void read(ByteBuf buf)
        {
            roomId = buf.NReadInt();
            // history is an int array read before the scalar time, so the array's encoded length
            // decides where time and everything after it begin.
            history = buf.NReadIntS();
            time = buf.NReadInt();
            limitRed = buf.NReadString();
            chipInfo = buf.NReadObjectS<ChipInfo>();
            player_list = buf.NReadObjectS<Assets.Scripts.NetWork.SDModel.PlayerBase>();
        }

        public PBBjlRoom()
        {
        }
    }

    public class ChipInfo : CPacket
    {
        public Int64 roleId;
        public int pos;
        public int chipId;
        public int deskId;
        public int sum;

        public override void read(ByteBuf buf)
        {
            // roleId is filled with NReadLong to match its Int64 type; the other four fields use
            // NReadInt.
            roleId = buf.NReadLong();
            pos = buf.NReadInt();
            chipId = buf.NReadInt();
            deskId = buf.NReadInt();
            sum = buf.NReadInt();
        }

        public ChipInfo()
        {
        }
    }

    public class PBBjlRoomList : CPacket
    {
        public int type;
        public PBBjlRoom[] room;

        public override void read(ByteBuf buf)
        {
            type = buf.NReadInt();
            // Each PBBjlRoom in the array decodes itself through its own read, including its
            // nested ChipInfo and PlayerBase arrays.
            room = buf.NReadObjectS<PBBjlRoom>();
        }

        public PBBjlRoomList()
        {
        }
    }

    public class PBBjlResult : CPacket
    {
        public int roomId;
        public int result;
        public PBBjlCard[] cards;
        public int type;
        public int time;
        public ChipInfo[] chipInfo;
        public PlayerBase[] player_list;
        /* 玩家赢取的金币，负为输 */
        public PBPairLong[] showPlayerResult;
        public Int64 Gold;

        public override void read(ByteBuf buf)
        {
            roomId = buf.NReadInt();
            result = buf.NReadInt();
            // The card array comes before type and time, and Gold is the last field, read as a
            // long after the per-player result pairs.
            cards = buf.NReadObjectS<PBBjlCard>();
            type = buf.NReadInt();
            time = buf.NReadInt();
            chipInfo = buf.NReadObjectS<ChipInfo>();
            player_list = buf.NReadObjectS<Assets.Scripts.NetWork.SDModel.PlayerBase>();
            showPlayerResult = buf.NReadObjectS<PBPairLong>();
            Gold = buf.NReadLong();
        }

        public PBBjlResult()
        {
        }
    }

    public class PBBjlChip : CPacket
    {
        public int roomId;
        /* 筹码要放的位置 */
        public int pos;
        public int chipId;

        public override void read(ByteBuf buf)
        {
            roomId = buf.NReadInt();
            pos = buf.NReadInt();
            chipId = buf.NReadInt();
        }

        /// <summary>
        /// Outgoing form of a bet: writes roomId, pos and chipId in exactly the order read expects,
        /// so the two methods stay symmetric and any added field must be added to both.
        /// </summary>
        public override void write(ByteBuf buf)
        {
            buf.NWriteInt(roomId);
            buf.NWriteInt(pos);
            buf.NWriteInt(chipId);
        }

        public PBBjlChip()
        {
        }
    }

    public class PBTBEnterDesk : CPacket
    {
        /* 牌桌id */
        public int deskId;

        public override void read(ByteBuf buf)
        {
            deskId = buf.NReadInt();
        }

        public PBTBEnterDesk()
        {
        }
    }

    public class PBBjlDeskList : CPacket
    {
        public PBBjlDesk[] deskList;
        /* 牌桌类型 */
        public int deskId;
        /* 当前玩家的金币 */
        public Int64 curr_gold;
        public int ischip;

        public override void read(ByteBuf buf)
        {
            // The desk array comes first, then the desk id, the player's gold as a long and the
            // ischip value.
            deskList = buf.NReadObjectS<PBBjlDesk>();
            deskId = buf.NReadInt();
            curr_gold = buf.NReadLong();
            ischip = buf.NReadInt();
        }

        public PBBjlDeskList()
        {
        }
    }

    public class PBBjlDesk : CPacket
    {
        /* 0普通场,1高倍场 */
        public int type;
        public int deskId;
        /* 0下注中 */
        public int state;
        public int time;
        /* 限红 */
        public string limitRed;
        public int[] history;
        public ChipInfo[] chipInfo;

        public override void read(ByteBuf buf)
        {
            type = buf.NReadInt();
            deskId = buf.NReadInt();
            state = buf.NReadInt();
            time = buf.NReadInt();
            limitRed = buf.NReadString();
            history = buf.NReadIntS();
            chipInfo = buf.NReadObjectS<ChipInfo>();
        }

        public PBBjlDesk()
        {
        }
    }

    public class PBEnterBjlDeskRs : CPacket
    {
        public int type;
        public PBBjlDesk desk;
        public PlayerBase[] player_list;
        /* 牌桌id */
        public int deskId;

        public override void read(ByteBuf buf)
        {
            type = buf.NReadInt();
            // A single desk read with NReadObject rather than as an array, followed by the players
            // at it and the desk id.
            desk = buf.NReadObject<PBBjlDesk>();
            player_list = buf.NReadObjectS<Assets.Scripts.NetWork.SDModel.PlayerBase>();
            deskId = buf.NReadInt();
        }

        public PBEnterBjlDeskRs()
        {
        }
    }

    public class PBBjlCard : CPacket
    {
        /* 0, 1, 2分别对应庄，闲1，闲2 */
        public int pos;
        public PBTriple cards;
        /* 2为对子，1为2-9点，0为1点或10点 */
        public int cardType;

        public override void read(ByteBuf buf)
        {
            pos = buf.NReadInt();
            // The cards of this position are one nested PBTriple read between pos and cardType.
            cards = buf.NReadObject<PBTriple>();
            cardType = buf.NReadInt();
        }

        public PBBjlCard()
        {
        }
    }
}
