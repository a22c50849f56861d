/*
 * Carries no payload fields; the constructor only sets cmd to 902.
 */
namespace Assets.Scripts
{
	public class JumpHall : CPacket
	{
		public JumpHall()
		{
			this.cmd = 902;
		}
	}
}
