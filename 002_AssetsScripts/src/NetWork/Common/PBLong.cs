/*
 * Wraps one long as a packet body, read and written with matching long calls.
 */
using System.Net.Sockets;

namespace Assets.Scripts.NetWork.Common{
	public class PBLong : CPacket{
		public long                 value;			//参数1
		public override void read(ByteBuf buf)
		{
		    this.value = buf.NReadLong(); 
			
		}
		
		public override void write(ByteBuf buf)
		{
			buf.NWriteLong(this.value);
		}
	}
}
