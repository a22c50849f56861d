/*
 * Reads a desk number int, a seat byte and an agree byte, in that order. It defines no write.
 */
namespace Assets.Scripts
{
	/**
 * 用户同意游戏,客户端->服务器,030202
 */
	public class MSG_GR_R_UserAgree : CPacket
	{
		//属性:
		public int bDeskNO;
		public byte bDeskStation;
		public byte bAgreeGame;
		
		public override void read(ByteBuf buf)
		{
			bDeskNO = buf.readInt();
			bDeskStation = buf.readByte();
			bAgreeGame = buf.readByte();
		}
	}
}
