/*
 * Decodes the deal of the player's own hand cards, per-seat PBFourLong entries, current, a timer
 * and the dealer position. The constructor sets cmd 34004.
 */
using System.Net.Sockets;
using Assets.Scripts.NetWork.Common;

namespace Assets.Scripts.NetWork.DZPk{
	public class SyndealRoleCard : CPacket{
		public int[]                handCards;		//当前用户手牌
		public PBFourLong[]         listPos;
		public int                  current;		//当前
		public int                  second;			//时间
		public int                  bankpos;		//该手的庄家位置
		public override void read(ByteBuf buf)
		{
		    this.handCards = buf.NReadIntS(); 
		    // listPos shares the PBFourLong element type with PBDDZDealCard, so one element
		    // decoder serves both games.
		    this.listPos = buf.NReadObjectS<PBFourLong>(); 
		    this.current = buf.NReadInt(); 
		    this.second = buf.NReadInt(); 
		    this.bankpos = buf.NReadInt(); 
			
		}
		
		public override void write(ByteBuf buf)
		{
		}
		
		public SyndealRoleCard() {
			this.cmd = 34004;
		}
	}
}
