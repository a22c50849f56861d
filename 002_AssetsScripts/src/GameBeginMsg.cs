/*
 * Decodes two single bytes, byNtStation then byBeginFlag, and sets no cmd.
 */
namespace Assets.Scripts
{
	public class GameBeginMsg : CPacket
	{
		public  byte byNtStation;
		public  byte bBeginFlag;
		public override void read(ByteBuf buf)
		{
			this.byNtStation = buf.readByte();
			this.bBeginFlag = buf.readByte();
		}
	}
}
