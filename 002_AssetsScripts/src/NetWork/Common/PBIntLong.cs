/*
 * Holds an int followed by a long; read and write keep that order, which is the whole wire layout
 * of the type.
 */
using System.Net.Sockets;

namespace Assets.Scripts.NetWork.Common{
	public class PBIntLong : CPacket{
		public int                  param1;			//参数
		public long                 param2;			//参数值
		public override void read(ByteBuf buf)
		{
		    this.param1 = buf.NReadInt(); 
		    this.param2 = buf.NReadLong(); 
			
		}
		
		public override void write(ByteBuf buf)
		{
			buf.NWriteInt(this.param1);
			buf.NWriteLong(this.param2);
		}
	}
}
