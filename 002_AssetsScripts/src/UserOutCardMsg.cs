/*
 * Outgoing packet that shares cmd 180 with UserDoActionMsg but uses subcmd 125; its write emits
 * two bytes.
 */
namespace Assets.Scripts
{
	public class UserOutCardMsg : CPacket
	{
		public  byte byDeskStation;
		public  byte byOutCardValue;
		public UserOutCardMsg()
		{
			this.cmd = 180;
			this.subcmd = 125;
		}
		public override void write(ByteBuf buf)
		{
			buf.writeByte(byDeskStation);
			buf.writeByte(byOutCardValue);
		}
	}
}
