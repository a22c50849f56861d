/*
 * Decodes a single two-entry byte array, bySievePoint, and nothing else.
 */
namespace Assets.Scripts
{
	public class GameSieveMsg : CPacket
	{
		public  byte[] bySievePoint;
		public override void read(ByteBuf buf)
		{
			this.bySievePoint = buf.readBytes(2);
		}
	}
}
