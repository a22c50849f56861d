/*
 * Holds a long key and an int value in that order; PBDDZEnterGameRs reads an array of these into
 * tuoguan, and PBDZHandCard reads one as roleInfo.
 */
using System.Net.Sockets;

namespace Assets.Scripts.NetWork.Common{
	public class PBPairLongInt : CPacket{
		public long                 key;			//参数
		public int                  value;			//参数值
		public override void read(ByteBuf buf)
		{
		    this.key = buf.NReadLong(); 
		    this.value = buf.NReadInt(); 
			
		}
		
		public override void write(ByteBuf buf)
		{
			buf.NWriteLong(this.key);
			buf.NWriteInt(this.value);
		}
	}
}
