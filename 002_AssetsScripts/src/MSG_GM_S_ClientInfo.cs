/*
 * Outgoing packet with cmd 150 and subcmd 1 whose write emits bEnableWatch as one byte, then
 * bUserID as an int.
 */
namespace Assets.Scripts
{
	public class MSG_GM_S_ClientInfo : CPacket
	{
		public  byte bEnableWatch;
		public  int bUserID;
		public MSG_GM_S_ClientInfo()
		{
			this.cmd = 150;
			this.subcmd = 1;
		}
		public override void write(ByteBuf buf)
		{
			buf.writeByte(bEnableWatch);
			buf.writeInt(this.bUserID);
		}
	}
}
