/*
 * Reply packet whose constructor fixes cmd to 30915 and whose read fills Success through NReadInt.
 */
namespace Assets.Scripts
{
	public class BackExitGame : CPacket
	{
		public int Success;
		public BackExitGame()
		{
			this.cmd = 30915;
		}
		public override void read(ByteBuf buf)
		{
			this.Success = buf.NReadInt();
		}
	}
}
