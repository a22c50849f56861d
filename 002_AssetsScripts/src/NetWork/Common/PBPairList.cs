/*
 * Wraps an array of PBPairInt and gives each new instance a fixed cmd.
 */
using System.Net.Sockets;

namespace Assets.Scripts.NetWork.Common{
	public class PBPairList : CPacket{
		public PBPairInt[]          list;			//参数值
		public override void read(ByteBuf buf)
		{
		    this.list = buf.NReadObjectS<PBPairInt>(); 
			
		}
		
		public override void write(ByteBuf buf)
		{
			CPacket[] tmp1 = this.list;
			buf.NWriteObjectS(tmp1);
		}
		
		/// <summary>
		/// read and write never set cmd, so 405 comes only from this constructor.
		/// </summary>
		public PBPairList() {
			this.cmd = 405;
		}
	}
}
