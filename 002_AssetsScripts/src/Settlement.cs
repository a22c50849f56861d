/*
 * Decodes exactly four CalculateBoard records back to back into CalculateBoardList.
 */
using System.Collections.Generic;

namespace Assets.Scripts
{
	public class Settlement : CPacket
	{
		public  List<CalculateBoard> CalculateBoardList;
		public override void read(ByteBuf buf)
		{
			this.CalculateBoardList = buf.readObjectArray<CalculateBoard>(4);
		}
	}
}
