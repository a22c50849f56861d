/*
 * Decodes the red-packet game messages, namely the round result, the game start and the top-up
 * reply, plus a long-string-long triple. Each read takes its fields from the ByteBuf in
 * declaration order. The three message classes set a command id in their constructors, while
 * PBLongStringLong sets none. Types from SDModel and Common are named by qualified paths instead
 * of using directives.
 */
namespace Assets.Scripts.NetWork.QHB
{
    public class QHBPBHongBaoResult : CPacket
    {
        public long total;
        public SDModel.PlayerBase lucky;
        public long luckmoney;
        public long[] selfResult;
        public Common.PBPairLong[] showResult;
        public int countdown;

        public override void read(ByteBuf buf)
        {
            // Reads the total and the lucky player, then the luck amount, the own result array,
            // the shown pairs and the countdown. selfResult is read with NReadLongS, whereas the
            // other arrays here are objects.
            total = buf.NReadLong();
            lucky = buf.NReadObject<SDModel.PlayerBase>();
            luckmoney = buf.NReadLong();
            selfResult = buf.NReadLongS();
            showResult = buf.NReadObjectS<Common.PBPairLong>();
            countdown = buf.NReadInt();
        }

        public override void write(ByteBuf buf)
        {
        }

        public QHBPBHongBaoResult()
        {
            cmd = 31752;
        }
    }

    // 抢红包开始消息
    public class QHBGameStart : CPacket
    {
        public int deskState;
        public SDModel.PlayerBase[] player_list;
        public int countdown;

        public override void read(ByteBuf buf)
        {
            // The desk state comes first, then the player array, then the countdown.
            deskState = buf.NReadInt();
            player_list = buf.NReadObjectS<SDModel.PlayerBase>();
            countdown = buf.NReadInt();
        }

        public override void write(ByteBuf buf)
        {
        }

        public QHBGameStart()
        {
            cmd = 31754;
        }
    }

    // 补充红包返回消息
    public class QHBAddCoinReturn : CPacket
    {
        public long playermoney;

        public override void read(ByteBuf buf)
        {
            // The reply is a single long holding the player's money.
            playermoney = buf.NReadLong();
        }

        public override void write(ByteBuf buf)
        {
        }

        public QHBAddCoinReturn()
        {
            cmd = 31753;
        }
    }

    public class PBLongStringLong : CPacket
    {
        public long one;
        public string two;
        public long three;

        public override void read(ByteBuf buf)
        {
            // Two longs are read around a string, so the string read must consume exactly its own
            // bytes before three is read.
            one = buf.NReadLong();
            two = buf.NReadString();
            three = buf.NReadLong();
        }

        public override void write(ByteBuf buf)
        {
        }

        public PBLongStringLong()
        {
        }
    }
}
