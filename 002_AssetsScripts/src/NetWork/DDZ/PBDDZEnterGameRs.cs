using System.Net.Sockets;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.SDModel;

namespace Assets.Scripts.NetWork.DDZ{
	/// <summary>
	/// Full table snapshot on entering a game, used to rebuild the table state.
	/// </summary>
	public class PBDDZEnterGameRs : CPacket{
		public int                  deskState;		//桌子状态 0-未进行 1-进行中(已发牌)
		public PlayerBase[]         role;			//玩家列表
		public PBHandCard           lastCards;		//最后一次塞的牌
		public int                  countdown;		//倒计时
		public int[]                handCards;		//玩自己的手牌
		public PBFourLong[]         listPos;		//pos 位置, param1 剩下几张牌, param2 是否是地主, param3 死拿牌 4  是否托管，是否离线，是否是庄
		public int[]                outCards;		//记牌器记录的出牌数据
		public int[]                surplusCard;	//剩余的牌
		public PBFourLong[]         robBanker;		//抢庄的玩家 param1 位置 param2 1 叫地主 2 不叫地主 3 抢地主 4 不抢地主 param3 下个操作者
		public PBPairLongInt[]      tuoguan;		//断线托管
		public PBTriple             common;			//param1-底分, param2-倍率, param3-，param4-服务器时间
		public int                  nextOpt;		//下个操作位置
		public override void read(ByteBuf buf)
		{
		    // Each field is read strictly in wire order; inserting, removing or reordering a read
		    // shifts every field after it.
		    this.deskState = buf.NReadInt(); 
		    this.role = buf.NReadObjectS<PlayerBase>(); 
		    // lastCards is read as a single object, not a list.
		    this.lastCards = buf.NReadObject<PBHandCard>(); 
		    this.countdown = buf.NReadInt(); 
		    this.handCards = buf.NReadIntS(); 
		    this.listPos = buf.NReadObjectS<PBFourLong>(); 
		    this.outCards = buf.NReadIntS(); 
		    this.surplusCard = buf.NReadIntS(); 
		    this.robBanker = buf.NReadObjectS<PBFourLong>(); 
		    this.tuoguan = buf.NReadObjectS<PBPairLongInt>(); 
		    this.common = buf.NReadObject<PBTriple>(); 
		    // nextOpt is the last field on the wire, read after common.
		    this.nextOpt = buf.NReadInt(); 
			
		}
		
		public override void write(ByteBuf buf)
		{
		}
	}
}
