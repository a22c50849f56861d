/*
 * Decodes two ints, firstOut then baseScore, with no command id or write.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class PBZJStart : CPacket
    {
		public int firstOut;
		public int baseScore;
		public override void read(ByteBuf buf)
		{
			firstOut = buf.NReadInt();
			baseScore = buf.NReadInt();
		}
	}
}
