/*
 * Defines the packets of one room type: one outgoing request that writes a single amount, and two
 * incoming messages that the dispatcher builds for codes 31750 and 31751 and fills through read.
 * Each read takes fields back to back in a fixed order, so the field sequence must match the byte
 * layout of the incoming message.
 */
using Assets.Scripts.NetWork.Common;

namespace Assets.Scripts.NetWork.QHB
{
    public class QHBAddCoin : CPacket
    {
        public long money;

        public QHBAddCoin()
        {
            // Only money goes on the wire and read is empty, so this type works only as an
            // outgoing request.
            cmd = 750;
        }

        public override void read(ByteBuf buf)
        {
        }

        public override void write(ByteBuf buf)
        {
            buf.NWriteLong(money);
        }
    }

    public class QHBPBRoomInfo : CPacket
    {
        public int deskState; //桌子状态
        public long money; //放的红包金额
        public long selfMoney; //自己收到的钱数
        public SDModel.PlayerBase[] player_list;//玩家列表
        public PBPairLong[] show_chip; //下注筹码信息
        public int countdown;//倒计时

        public QHBPBRoomInfo()
        {
            // Matches the code under which the dispatcher creates this class, so the packet's cmd
            // agrees with its header.
            cmd = 31750;
        }

        /// <summary>
        /// The order is an int, two longs, two object arrays, then an int; because reads are back
        /// to back, PlayerBase.read must consume exactly its own bytes or show_chip and countdown
        /// come from the wrong offsets.
        /// </summary>
        public override void read(ByteBuf buf)
        {
            deskState = buf.NReadInt();
            money = buf.NReadLong();
            selfMoney = buf.NReadLong();
            player_list = buf.NReadObjectS<SDModel.PlayerBase>();
            show_chip = buf.NReadObjectS<PBPairLong>();
            countdown = buf.NReadInt();
        }

        public override void write(ByteBuf buf)
        {

        }
    }

    public class QHBPBSynMoneyChange : CPacket
    {
        public long money; //余额
        public long selfResult; //赢得
        public PBPairLong[] showResult;//显示的金额结果
        public QHBPBSynMoneyChange()
        {
            cmd = 31751;
        }

        /// <summary>
        /// Reads the balance, then this player's result, then the per-entry display amounts, in
        /// that order.
        /// </summary>
        public override void read(ByteBuf buf)
        {
            money = buf.NReadLong();
            selfResult = buf.NReadLong();
            showResult = buf.NReadObjectS<PBPairLong>();
        }

        public override void write(ByteBuf buf)
        {

        }
    }


}
