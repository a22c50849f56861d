/*
 * Pairs a long key with a nested PBPairListList; the key is read first, then the nested object
 * decodes itself through NReadObject.
 */
using System.Net.Sockets;

namespace Assets.Scripts.NetWork.Common{
	public class PBPairLongList : CPacket{
		public long                 key;			//参数
		public PBPairListList       value;			//参数值
		public override void read(ByteBuf buf)
		{
		    this.key = buf.NReadLong(); 
		    this.value = buf.NReadObject<PBPairListList>(); 
			
		}
		
		public override void write(ByteBuf buf)
		{
			buf.NWriteLong(this.key);
			buf.NWriteObject(this.value);
		}
	}
}
