/*
 * Decodes a hit result: a bool, then ints and longs using the N-prefixed reads, with a PBPairInt
 * array partway through the sequence.
 */
using Assets.Scripts.NetWork.Common;

namespace Assets.Scripts
{
	public class PBHitRes : CPacket
	{
		public bool hit;

		public int times;

		public int fish_id;

		public long player_id;

		public int glod;

		public int bullet_id;

		public PBPairInt[] dead_fish_list;

		public int shrink_rate;

		public long cur_gold;

		public int typeid;

		public PBHitRes()
		{
			cmd = 30403;
		}

		public override void read(ByteBuf buf)
		{
			hit = buf.NReadBool();
			times = buf.NReadInt();
			fish_id = buf.NReadInt();
			player_id = buf.NReadLong();
			glod = buf.NReadInt();
			bullet_id = buf.NReadInt();
			// The dead fish array sits between bullet_id and shrink_rate, so its encoded size
			// decides where the last two fields start.
			dead_fish_list = buf.NReadObjectS<PBPairInt>();
			shrink_rate = buf.NReadInt();
			cur_gold = buf.NReadLong();
		}
	}
}
