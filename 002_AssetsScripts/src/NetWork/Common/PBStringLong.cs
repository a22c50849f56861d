/*
 * Holds a string key and a long value; the string comes first, so read and write must keep that
 * order.
 */
using System.Net.Sockets;

namespace Assets.Scripts.NetWork.Common{
	public class PBStringLong : CPacket{
		public string               key;			//参数
		public long                 value;			//参数值
		public override void read(ByteBuf buf)
		{
		    this.key = buf.NReadString(); 
		    this.value = buf.NReadLong(); 
			
		}
		
		public override void write(ByteBuf buf)
		{
			buf.NWriteString(this.key);
			buf.NWriteLong(this.value);
		}
	}
}
