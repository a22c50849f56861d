/*
 * Decodes a deal message: the next actor, the player's own hand cards as ints, per-seat PBFourLong
 * entries, then a countdown.
 */
using System.Net.Sockets;
using Assets.Scripts.NetWork.Common;

namespace Assets.Scripts.NetWork.DDZ{
	public class PBDDZDealCard : CPacket{
		public int                  nextOpt;		//下一个操作者,待定
		public int[]                handCards;		//玩自己的手牌
		public PBFourLong[]         listPos;		//该手中有几个玩家
		public int                  countdown;		//倒计时
		public override void read(ByteBuf buf)
		{
		    this.nextOpt = buf.NReadInt(); 
		    this.handCards = buf.NReadIntS(); 
		    this.listPos = buf.NReadObjectS<PBFourLong>(); 
		    this.countdown = buf.NReadInt(); 
			
		}
		
		/// <summary>
		/// write is empty, so encoding one of these adds nothing; only decoding is defined for this
		/// packet.
		/// </summary>
		public override void write(ByteBuf buf)
		{
		}
	}
}
