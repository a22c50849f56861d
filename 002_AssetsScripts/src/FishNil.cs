/*
 * Declares no fields; it only sets command code 30405.
 */
namespace Assets.Scripts
{
	public class FishNil : CPacket
	{
		public FishNil()
		{
			cmd = 30405;
		}
	}
}
