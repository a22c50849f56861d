/*
 * Holds a long then an int, the reverse of PBIntLong; read and write must both keep the long first
 * or both fields decode wrongly.
 */
using System.Net.Sockets;

namespace Assets.Scripts.NetWork.Common{
	public class PBLongInt : CPacket{
		public long                 param1;			//参数
		public int                  param2;			//参数值
		public override void read(ByteBuf buf)
		{
		    this.param1 = buf.NReadLong(); 
		    this.param2 = buf.NReadInt(); 
			
		}
		
		public override void write(ByteBuf buf)
		{
			buf.NWriteLong(this.param1);
			buf.NWriteInt(this.param2);
		}
	}
}
