/*
 * Decodes the shared cards so far, current, a timer and a stage code, and fixes cmd to 34003 in
 * its constructor.
 */
using System.Net.Sockets;
using Assets.Scripts.NetWork.Common;

namespace Assets.Scripts.NetWork.DZPk{
	public class SynPublicCard : CPacket{
		public int[]                cards;			//公牌0-5张
		public int                  current;		//当前
		public int                  second;			//时间
		public int                  cardtype;		//0-预选池中存在底池(下局开始) 1-第二轮开始 2-第三轮开始
		public override void read(ByteBuf buf)
		{
		    this.cards = buf.NReadIntS(); 
		    this.current = buf.NReadInt(); 
		    this.second = buf.NReadInt(); 
		    this.cardtype = buf.NReadInt(); 
			
		}
		
		/// <summary>
		/// write is empty; this type defines decoding only.
		/// </summary>
		public override void write(ByteBuf buf)
		{
		}
		
		public SynPublicCard() {
			this.cmd = 34003;
		}
	}
}
