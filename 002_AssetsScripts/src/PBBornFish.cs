/*
 * Decodes a spawned fish as five ints using the N-prefixed reads, in a fixed order: fish, config,
 * route, type, then speed.
 */
namespace Assets.Scripts
{
	public class PBBornFish : CPacket
	{
		public int fish_id;

		public int conf_id;

		public int route_id;

		public int fish_type;

		public int speed;

		public PBBornFish()
		{
			cmd = 30404;
		}

		public override void read(ByteBuf buf)
		{
			fish_id = buf.NReadInt();
			conf_id = buf.NReadInt();
			route_id = buf.NReadInt();
			fish_type = buf.NReadInt();
			speed = buf.NReadInt();
		}

		public override void write(ByteBuf buf)
		{
		}
	}
}
