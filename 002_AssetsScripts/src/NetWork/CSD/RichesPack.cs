/*
 * Holds the packets for one game's start request and its result, each setting its inherited cmd
 * value in the constructor. RichStart writes only money. CSDRoomInfo reads and writes nothing
 * beyond carrying its cmd. RichesResult reads a Rich, the current gold and an array of Rich
 * entries for free games.
 */
using System;
using Assets.Scripts.NetWork.Common;
namespace Assets.Scripts.NetWork.CSD
{
    public class RichStart : CPacket
    {
        /* 游戏开始需要入池的金额 */
        public int money;

        public override void read(ByteBuf buf)
        {
        }

        public override void write(ByteBuf buf)
        {
            buf.NWriteInt(money);
        }

        public RichStart()
        {
            cmd = 841;
        }
    }

    public class RichesResult : CPacket
    {
        public Rich rich;

        /* 玩家当前金币数 */
        public Int64 curGold;

        public Rich[] freeGame;

        public override void read(ByteBuf buf)
        {
            // rich and each freeGame entry decode through Rich.read, which takes an array of int
            // pairs followed by a long.
            rich = buf.NReadObject<Rich>();
            curGold = buf.NReadLong();
            freeGame = buf.NReadObjectS<Rich>();
        }

        public override void write(ByteBuf buf)
        {
        }

        public RichesResult()
        {
            cmd = 20801;
        }
    }

    public class Rich : CPacket
    {
        public PBPairInt[] item;
        public Int64 gold;

        public override void read(ByteBuf buf)
        {
            item = buf.NReadObjectS<PBPairInt>();
            gold = buf.NReadLong();
        }

        public override void write(ByteBuf buf)
        {
        }

        public Rich()
        {
        }
    }

    public class CSDRoomInfo : CPacket
    {
        public override void read(ByteBuf buf)
        {
        }

        public override void write(ByteBuf buf)
        {
        }

        public CSDRoomInfo()
        {
            cmd = 20840;
        }
    }
}
