/*
 * Wraps one int as a packet body, read and written with matching int calls.
 */
using System.Net.Sockets;

namespace Assets.Scripts.NetWork.Common{
	public class PBInt : CPacket{
		public int                  value;			//参数值
		public override void read(ByteBuf buf)
		{
		    this.value = buf.NReadInt(); 
			
		}
		
		public override void write(ByteBuf buf)
		{
			buf.NWriteInt(this.value);
		}
	}
}
