/*
 * Decodes one fish as six N-read ints. The field order differs from PBBornFish, so the two layouts
 * are not interchangeable.
 */
namespace Assets.Scripts
{
	public class PBFish : CPacket
	{
		public int fish_id;
		public int route_id;
		public int exist_time;
		public int conf_id;
		public int fish_type;
		public int speed;

		public override void read(ByteBuf buf)
		{
			fish_id = buf.NReadInt();
			route_id = buf.NReadInt();
			exist_time = buf.NReadInt();
			conf_id = buf.NReadInt();
			fish_type = buf.NReadInt();
			speed = buf.NReadInt();
		}
	}
}
