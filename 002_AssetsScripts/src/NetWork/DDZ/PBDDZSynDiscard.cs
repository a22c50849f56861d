/*
 * Decodes a played-cards sync: who played, the PBHandCard played, the next actor and a countdown,
 * read in that order.
 */
using System.Net.Sockets;
using Assets.Scripts.NetWork.Common;

namespace Assets.Scripts.NetWork.DDZ{
	public class PBDDZSynDiscard : CPacket{
		public long                 current;		//当前出牌者
		public PBHandCard           handCards;		//出牌的牌
		public long                 nextOpt;		//下一个操作者 错误返回-1
		public int                  countdown;		//倒计时
		public override void read(ByteBuf buf)
		{
		    this.current = buf.NReadLong(); 
		    this.handCards = buf.NReadObject<PBHandCard>(); 
		    // nextOpt is a long here, unlike the int nextOpt in PBDDZDealCard, so it is read with
		    // NReadLong.
		    this.nextOpt = buf.NReadLong(); 
		    this.countdown = buf.NReadInt(); 
			
		}
		
		public override void write(ByteBuf buf)
		{
		}
	}
}
