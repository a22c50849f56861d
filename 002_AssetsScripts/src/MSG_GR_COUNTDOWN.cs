/*
 * Decodes one byte into countDownTime, so its value ranges from 0 to 255.
 */
namespace Assets.Scripts
{
	public class MSG_GR_COUNTDOWN : CPacket
	{
		public  byte countDownTime;
		public override void read(ByteBuf buf)
		{
			this.countDownTime = buf.readByte();
		}
	}
}
