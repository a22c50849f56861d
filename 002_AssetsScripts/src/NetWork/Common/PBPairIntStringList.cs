/*
 * Wraps an array of PBPairIntString, and each element is coded by its own read and write.
 */
using System.Net.Sockets;

namespace Assets.Scripts.NetWork.Common{
	public class PBPairIntStringList : CPacket{
		public PBPairIntString[] list;			//列表
		public override void read(ByteBuf buf)
		{
		    this.list = buf.NReadObjectS<PBPairIntString>(); 
			
		}
		
		public override void write(ByteBuf buf)
		{
			// Array covariance lets the typed array pass as CPacket[] without copying it.
			CPacket[] tmp1 = this.list;
			buf.NWriteObjectS(tmp1);
		}
	}
}
