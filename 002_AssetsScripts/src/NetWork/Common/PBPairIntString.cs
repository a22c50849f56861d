/*
 * Holds an int key and a string value, written key first; PBPairIntStringList reads and writes
 * arrays of this type.
 */
using System.Net.Sockets;

namespace Assets.Scripts.NetWork.Common{
	public class PBPairIntString : CPacket{
		public int                  key;			//参数键
		public string               value;			//参数值
		public override void read(ByteBuf buf)
		{
		    this.key = buf.NReadInt(); 
		    this.value = buf.NReadString(); 
			
		}
		
		public override void write(ByteBuf buf)
		{
			buf.NWriteInt(this.key);
			buf.NWriteString(this.value);
		}
	}
}
