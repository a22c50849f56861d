/*
 * Wraps one string as a packet body, read and written with matching string calls.
 */
using System.Net.Sockets;

namespace Assets.Scripts.NetWork.Common{
	public class PBString : CPacket{
		public string               value;			//参数值
		public override void read(ByteBuf buf)
		{
		    this.value = buf.NReadString(); 
			
		}
		
		public override void write(ByteBuf buf)
		{
			buf.NWriteString(this.value);
		}
	}
}
