/*
 * Holds an int key and a long value; it is coded key then value, the same layout as PBIntLong
 * under other field names.
 */
using System.Net.Sockets;

namespace Assets.Scripts.NetWork.Common{
	public class PBPairIntLong : CPacket{
		public int                  key;			//参数
		public long                 value;			//参数值
		public override void read(ByteBuf buf)
		{
		    this.key = buf.NReadInt(); 
		    this.value = buf.NReadLong(); 
			
		}
		
		public override void write(ByteBuf buf)
		{
			buf.NWriteInt(this.key);
			buf.NWriteLong(this.value);
		}
	}
}
