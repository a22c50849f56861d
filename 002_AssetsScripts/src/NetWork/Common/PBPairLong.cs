/*
 * Holds two longs, key then value; PBPairLongToMoney derives from it and reuses both read and
 * write unchanged.
 */
using System.Net.Sockets;

namespace Assets.Scripts.NetWork.Common{
	public class PBPairLong : CPacket{
		public long                 key;			//参数键
		public long                 value;			//参数值
		public override void read(ByteBuf buf)
		{
		    this.key = buf.NReadLong(); 
		    this.value = buf.NReadLong(); 
			
		}
		
		public override void write(ByteBuf buf)
		{
			buf.NWriteLong(this.key);
			buf.NWriteLong(this.value);
		}
	}
}
