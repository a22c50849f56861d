/*
 * Decodes a round settlement: three PBFourLong arrays, a shared PBTriple, then a countdown, read
 * in that order. Each array is decoded in full before the next one starts.
 */
using System.Net.Sockets;
using Assets.Scripts.NetWork.Common;

namespace Assets.Scripts.NetWork.DDZ{
	public class PBDDZSynResult : CPacket{
		public PBFourLong[]         result;			//一局结算
		public PBFourLong[]         calResult;		//单局基础计算详细
		public PBFourLong[]         dutys;			//调度员统计
		public PBTriple             common;			//param1-底分, param2-倍率, param3 --
		public int                  countdown;		//倒计时
		public override void read(ByteBuf buf)
		{
		    this.result = buf.NReadObjectS<PBFourLong>(); 
		    this.calResult = buf.NReadObjectS<PBFourLong>(); 
		    this.dutys = buf.NReadObjectS<PBFourLong>(); 
		    // common is a single nested object, so it uses NReadObject rather than the array form
		    // used above.
		    this.common = buf.NReadObject<PBTriple>(); 
		    this.countdown = buf.NReadInt(); 
			
		}
		
		public override void write(ByteBuf buf)
		{
		}
	}
}
