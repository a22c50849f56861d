/*
 * Hit request with command 502. It writes the fish, bullet and robot IDs as N-written ints.
 */
namespace Assets.Scripts
{
	public class PBHitReq : CPacket
	{
		public PBHitReq()
		{
			cmd = 502;
		}

		public int fish_id;

		public int bullet_id;

		public int robot_id;

		public override void write(ByteBuf buf)
		{
			buf.NWriteInt(fish_id);
			buf.NWriteInt(bullet_id);
			buf.NWriteInt(robot_id);
		}
	}
}
