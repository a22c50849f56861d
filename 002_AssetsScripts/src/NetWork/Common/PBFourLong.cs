/*
 * Decodes four longs into param1 to param4, in that order.
 */
using System.Net.Sockets;

namespace Assets.Scripts.NetWork.Common{
	public class PBFourLong : CPacket{
		public long                 param1;			//参数位置0
		public long                 param2;			//参数位置1
		public long                 param3;			//参数位置2
		public long                 param4;			//参数位置3
		/// <summary>
		/// Only read is overridden here, so the order param1 to param4 is the whole layout this
		/// type defines; swapping two lines would shift every value.
		/// </summary>
		public override void read(ByteBuf buf)
		{
		    this.param1 = buf.NReadLong(); 
		    this.param2 = buf.NReadLong(); 
		    this.param3 = buf.NReadLong(); 
		    this.param4 = buf.NReadLong(); 
			
		}
	}
}
