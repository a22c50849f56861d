/*
 * Rank-list reply under command 30916. It holds the caller's own PBRank entry first, then an array
 * of PBRank rows, and write sends nothing.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class PBRankList : CPacket
    {
		public PBRank self;
		public PBRank[] rank;
		public override void read(ByteBuf buf)
		{
			self = buf.NReadObject<PBRank>();
			rank = buf.NReadObjectS<PBRank>();
		}
		public override void write(ByteBuf buf)
		{
		}
        public PBRankList()
        {
			cmd = 30916;
		}
	}
}
