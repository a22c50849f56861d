/*
 * Holds an int key and an int value, read and written key first; PBPairList uses this type as its
 * element.
 */
using System.Net.Sockets;

namespace Assets.Scripts.NetWork.Common{
	public class PBPairInt : CPacket{
		public int                  key;			//参数键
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
