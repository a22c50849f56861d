/*
 * Decodes a fish group: two ints, a nested PBFishWithIndex read inline, and then the route ID
 * after it.
 */
namespace Assets.Scripts
{
	public class PBBornFishGroup : CPacket
	{
		public int group_id;

		public int exist_time;

		public PBFishWithIndex fish;

		public int route_id;

		public override void read(ByteBuf buf)
		{
			group_id = buf.NReadInt();
			exist_time = buf.NReadInt();
			fish = buf.NReadObject<PBFishWithIndex>();
			route_id = buf.NReadInt();
		}
	}
}
