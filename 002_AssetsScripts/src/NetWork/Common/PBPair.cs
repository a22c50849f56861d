/*
 * Holds two ints, key then value; its read and write bodies match PBPairInt's, so either type
 * decodes the other's bytes.
 */
using System.Net.Sockets;

namespace Assets.Scripts.NetWork.Common{
	public class PBPair : CPacket{
		public int                  key;			//参数
		public int                  value;			//参数值
		public override void read(ByteBuf buf)
		{
		    this.key = buf.NReadInt(); 
		    this.value = buf.NReadInt(); 
			
		}
		
		public override void write(ByteBuf buf)
		{
			buf.NWriteInt(this.key);
			buf.NWriteInt(this.value);
		}
	}
}
