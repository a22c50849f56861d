/*
 * read decodes exactly four CPGNotify records into LanPaiList, while write defers entirely to
 * base.write.
 */
using System.Collections.Generic;

namespace Assets.Scripts
{
	public class LanPaiStruct : CPacket
	{
		public  List<CPGNotify> LanPaiList;
		public override void write(ByteBuf buf)
		{
			base.write(buf);
		}
		public override void read(ByteBuf buf)
		{
			this.LanPaiList = buf.readObjectArray<CPGNotify>(4);
		}
	}
}
