/*
 * Carries no payload fields; the constructor only sets cmd to 915.
 */
namespace Assets.Scripts
{
	public class ExitGame : CPacket
	{
		public ExitGame()
		{
			this.cmd = 915;
		}
	}
}
