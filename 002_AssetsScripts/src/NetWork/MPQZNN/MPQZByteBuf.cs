/*
 * Decodes the messages of the grab-banker card game. Each packet reads its fields from a ByteBuf
 * in declaration order, and nested card, player and pair structures arrive through NReadObject and
 * NReadObjectS. Nil, XiaZhuNil and LiangNil declare no fields and no read override. None of these
 * classes sets a command id.
 */
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.SDModel;
namespace Assets.Scripts.NetWork.MPQZNN
{
    public class Nil : CPacket
    {
        public Nil() { }
    }

    public class PBDealCard : CPacket
    {
        public PBHandCard[] handCard; //公共牌，同deskInfo卡牌结构
        public int deskTime;	   //状态倒计时

        public override void read(ByteBuf buf)
        {
            // The hand array must be consumed in full before the countdown int is read.
            handCard = buf.NReadObjectS<PBHandCard>();
            deskTime = buf.NReadInt();
        }
    }

    public class PBMPQZEnterGameRs : CPacket
    {
        public PlayerBase[] role;
        public PBFourLongInt[] listPos; //四个整数的队列
        public int deskState;
        public int deskTime;
        public PBHandCard[] handCards;
        public int banker;
        public PBFourLong[] watchList;

        public override void read(ByteBuf buf)
        {
            // Reads seven fields: players, seat entries, desk state, remaining time, all hand
            // cards, the banker and the watch list.
            role = buf.NReadObjectS<PlayerBase>();
            listPos = buf.NReadObjectS<PBFourLongInt>();
            deskState = buf.NReadInt();
            deskTime = buf.NReadInt();//32-n 状态切换剩余时间
            handCards = buf.NReadObjectS<PBHandCard>();
            banker = buf.NReadInt();
            watchList = buf.NReadObjectS<PBFourLong>();
        }
    }

    public class PBSynBanker : CPacket
    {
        public PBPairInt grab; //id  int 抢庄点数
        public int banker;

        public override void read(ByteBuf buf)
        {
            // The grab pair is read before the banker int.
            grab = buf.NReadObject<PBPairInt>();
            banker = buf.NReadInt();
        }
    }

    public class PBSynBetCoin : CPacket
    {
        public PBPairInt bets;              //下注结果广播

        public override void read(ByteBuf buf)
        {
            bets = buf.NReadObject<PBPairInt>();
        }
    }

    public class PBSynEndMatch : CPacket
    {
        public PBMPQZMatchEnd[] result;
        public PBPairLong[] resultPlayerCoin;
        public int deskTime;

        public override void read(ByteBuf buf)
        {
            // Per-player result entries come first, then the coin pairs, then the match time.
            result = buf.NReadObjectS<PBMPQZMatchEnd>();
            resultPlayerCoin = buf.NReadObjectS<PBPairLong>();
            deskTime = buf.NReadInt();//32 比赛时间
        }
    }

    public class PBMPQZMatchEnd : CPacket
    {
        public int param1;
        public int[] param2;
        public int param3;
        public long param4;
        public long param5;

        /// <summary>
        /// All five values are read in order. For example, a param4 of -500 with a param5 of 1500
        /// means this player lost 500 in the match and has a total of 1500.
        /// </summary>
        public override void read(ByteBuf buf)
        {
            param1 = buf.NReadInt();
            param2 = buf.NReadIntS();    //每条通道的结果 0 负 1 胜 2 通
            param3 = buf.NReadInt(); //输赢类型    0 无 1 闲赢 2 庄赢
            param4 = buf.NReadLong();//玩家赢的所有金额 负表示输钱
            param5 = buf.NReadLong();//玩家的总金额
        }
    }

    public class PBSynShowCard : CPacket
    {
        public PBHandCard handCard;

        public override void read(ByteBuf buf)
        {
            handCard = buf.NReadObject<PBHandCard>();
        }
    }

    //-------------------------------------------------开始下注无结构体-------------------------------
public class XiaZhuNil : CPacket
{
public XiaZhuNil(){}
}

public class LiangNil : CPacket
{
    public LiangNil() { }
}


    /// <summary>
    /// QiangTimer and XiaZhuTimer share the same single-int layout, so only the class type tells
    /// the two timers apart.
    /// </summary>
    public class QiangTimer : CPacket
	{
		public int timer;

		public override void read(ByteBuf buf)
		{
			timer = buf.NReadInt();
		}
	}

    public class XiaZhuTimer : CPacket
    {
        public int timer;

        public override void read(ByteBuf buf)
        {
            timer = buf.NReadInt();
        }
    }
}
