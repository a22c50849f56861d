/*
 * Quick-sit request. Write emits a desk index int, a seat byte, and two password strings with
 * lengths 61 and 20; read does nothing.
 */
namespace Assets.Scripts
{
	public class MSG_GR_R_QuickSit : CPacket
	{
		public MSG_GR_R_QuickSit()
		{
			cmd=102;	//消息主码
			subcmd=27;	//消息子码
		}

		public int bDeskIndex;
		public byte bDeskStation;
		public string szPassword;
		public string szVipPassWord;

		public override void read(ByteBuf buf)
		{
		}

		public override void write(ByteBuf buf)
		{
			buf.writeInt(bDeskIndex);
			buf.writeByte(bDeskStation);
			buf.writeString(szPassword,61);
			buf.writeString(szVipPassWord,20);
		}
	}
}
