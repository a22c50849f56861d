/*
 * Wraps one bool as a packet body, decoded by read and encoded by write with matching calls.
 */
using System.Net.Sockets;

namespace Assets.Scripts.NetWork.Common{
	public class PBBool : CPacket{
		public bool                 value;			//参数值
		public override void read(ByteBuf buf)
		{
		    this.value = buf.NReadBool(); 
			
		}
		
		public override void write(ByteBuf buf)
		{
			buf.NWriteBool(this.value);
		}
	}
}
