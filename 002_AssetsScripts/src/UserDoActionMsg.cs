/*
 * Outgoing packet with cmd 180 and subcmd 150 whose write emits three bytes, then byXuanChi
 * through writeBytes with a length of 3.
 */
namespace Assets.Scripts
{
	public class UserDoActionMsg : CPacket
	{
		public  byte byDeskStation;
		public  byte byDoActionType;
		public  byte byXuanGang;
		public  byte[] byXuanChi;
		public UserDoActionMsg()
		{
			this.cmd = 180;
			this.subcmd = 150;
		}
		public override void write(ByteBuf buf)
		{
			buf.writeByte(byDeskStation);
			buf.writeByte(byDoActionType);
			buf.writeByte(byXuanGang);
			buf.writeBytes(this.byXuanChi, 3);
		}
	}
}
