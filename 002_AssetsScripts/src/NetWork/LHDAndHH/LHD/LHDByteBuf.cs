/*
 * Decodes the banker-room packets. Each class reads its public fields from a ByteBuf strictly in
 * declaration order, so the sequence of read calls is the wire layout and must match what the
 * sender writes. Larger packets embed smaller ones through NReadObject and NReadObjectS, so
 * PBBankerRoomInfo pulls in PBChipInfo and PBBankerInfo as nested blocks. Some constructors set a
 * command id in cmd, while PBChipInfo, PBPairStringLong and RoundTotal set none.
 */
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.SDModel;

namespace Assets.Scripts.NetWork.LHDAndHH.LHD
{
    public class PBBankerInfo : CPacket
    {
        public PlayerBase bank_player;
        public int rob_banker_count;
        public int self_position;

        /// <summary>
        /// Reads the banker player object first, then two ints. Swapping the two int reads would
        /// silently exchange rob_banker_count and self_position, because both are plain ints and
        /// nothing in the data tells them apart.
        /// </summary>
        public override void read(ByteBuf buf)
        {
            bank_player = buf.NReadObject<PlayerBase>();
            rob_banker_count = buf.NReadInt();
            self_position = buf.NReadInt();
        }

        public override void write(ByteBuf buf)
        {
        }

        /// <summary>
        /// This packet is also embedded inside PBBankerRoomInfo via NReadObject, yet it still
        /// carries its own command id here.
        /// </summary>
        public PBBankerInfo()
        {
            cmd = 30302;
        }
    }

    public class PBBankerRoomInfo : CPacket
    {
        public int remain_time;
        public PBChipInfo chip_info;
        public PBBankerInfo bank_info;
        public int[] result_history;
        public PlayerBase self_info;
        public PlayerBase[] player_list;
        public int banker_rounds;
        public int[] win_rate;  //单双赔率 1.0 x10 1.9 x10
        public PBPairInt curRoomNum;
        /// <summary>
        /// Reads nine fields in sequence. The nested PBChipInfo and PBBankerInfo consume their own
        /// bytes before result_history is read, so any change to their layout shifts every field
        /// that follows.
        /// </summary>
        public override void read(ByteBuf buf)
        {
            remain_time = buf.NReadInt();
            chip_info = buf.NReadObject<PBChipInfo>();
            bank_info = buf.NReadObject<PBBankerInfo>();
            result_history = buf.NReadIntS();
            self_info = buf.NReadObject<PlayerBase>();
            player_list = buf.NReadObjectS<PlayerBase>();
            banker_rounds = buf.NReadInt();
            win_rate = buf.NReadIntS();
            curRoomNum = buf.NReadObject<PBPairInt>();
        }

        public override void write(ByteBuf buf)
        {
        }

        public PBBankerRoomInfo()
        {
            cmd = 30300;
        }
    }

    public class PBBenzCalResult : CPacket
    {
        public PBCalcInfoBase calc_base;
        public int benz_result;

        /// <summary>
        /// The shared calculation block, then the benz result.
        /// </summary>
        public override void read(ByteBuf buf)
        {
            calc_base = buf.NReadObject<PBCalcInfoBase>();
            benz_result = buf.NReadInt();
        }

        public override void write(ByteBuf buf)
        {
        }

        public PBBenzCalResult()
        {
            cmd = 30305;
        }
    }


    /// <summary>
    /// In this file it is read only as part of PBBankerRoomInfo, and its constructor sets no
    /// command id.
    /// </summary>
    public class PBChipInfo : CPacket
    {
        public PBTripleList self_chip;
        public PBTripleList total_but_self;

        public override void read(ByteBuf buf)
        {
            // The player's own chips come before everyone else's; both are triple lists of the
            // same type, so the order alone decides which is which.
            self_chip = buf.NReadObject<PBTripleList>();
            total_but_self = buf.NReadObject<PBTripleList>();
        }

        public override void write(ByteBuf buf)
        {
        }
    }

    public class PBChipInfoEx : CPacket
    {
        public PBFourLongInt[] showPlayerChip;

        public override void read(ByteBuf buf)
        {
            // The whole packet is a single array of four-field entries.
            showPlayerChip = buf.NReadObjectS<PBFourLongInt>();
        }

        public override void write(ByteBuf buf)
        {
        }

        public PBChipInfoEx()
        {
            cmd = 30316;
        }
    }

    

    public class PBDragonResult : CPacket
    {
        public PBPairInt card;
        public int result;
        public PBCalcInfoBase calc_base;

        public override void read(ByteBuf buf)
        {
            // The order differs from PBBenzCalResult: the card pair and result come first and
            // calc_base last, so the two classes cannot share one reading sequence.
            card = buf.NReadObject<PBPairInt>();
            result = buf.NReadInt();
            calc_base = buf.NReadObject<PBCalcInfoBase>();
        }

        public override void write(ByteBuf buf)
        {
        }

        public PBDragonResult()
        {
            cmd = 30313;
        }
    }

    public class PBPairStringLong : CPacket
    {
        public string key;
        public long value;

        public override void read(ByteBuf buf)
        {
            // The string key is read before the long value.
            key = buf.NReadString();
            value = buf.NReadLong();
        }

        public override void write(ByteBuf buf)
        {
        }
    }

    public class RoundTotal : CPacket
    {
        /// <summary>
        /// The starting values 1 to 4 do not survive decoding, because read assigns every field.
        /// </summary>
        public int gameId = 1;
        public long curGameTotal = 2;
        public long curGameWinTotal = 3;
        public long curGameFleeTotal = 4;

        public override void read(ByteBuf buf)
        {
            // Reads one int, then three longs, in the order the sender must write them.
            gameId = buf.NReadInt();
            curGameTotal = buf.NReadLong();
            curGameWinTotal = buf.NReadLong();
            curGameFleeTotal = buf.NReadLong();
        }

        public override void write(ByteBuf buf)
        {
        }
    }
}
