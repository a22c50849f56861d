/*
 * Decodes a red-packet status reply: open flag, amount grabbed, minimum balance, grabbed and total
 * counts, time, result code and a trailing int.
 */
namespace Assets.Scripts
{
    using System.Runtime.CompilerServices;

    public class RECEIVEMONEY : CPacket
    {
        public byte bISOpen;                                    // 是否开启	游戏是否有红包金豆得开关 0 close 1 open
        public long i64Money;                                   // 红包金额	玩家当前抢的红包金额
        public long i64MinMoney;                                // 上下限  必须当前玩家大于此金额才能抢	
        public int iCount;                                      // 抢到个数
        public int iTotal;                                      // 总共个数
        public int iTime;                                       // 时间
        public int iResultCode;                                 // 抢到结果码 [0,1,6]      0:抢到
        public int iLessPoint;

        /// <summary>
        /// The constructor sets no cmd or subcmd, so those header values stay at whatever the base
        /// class gives them.
        /// </summary>
        public RECEIVEMONEY()
        {
        }

        /// <summary>
        /// The layout is one byte, two longs, then five ints in this order. write emits nothing, so
        /// this type is only decoded.
        /// </summary>
        public override void read(ByteBuf buf)
        {
            bISOpen = buf.readByte();
            i64Money = buf.readLong();
            i64MinMoney = buf.readLong();
            iCount = buf.readInt();
            iTotal = buf.readInt();
            iTime = buf.readInt();
            iResultCode = buf.readInt();
            iLessPoint = buf.readInt();
        }

        public override void write(ByteBuf buf)
        {
        }
    }
}
