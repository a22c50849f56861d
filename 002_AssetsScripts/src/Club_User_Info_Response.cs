/*
 * Holds one club member entry, read in this fixed order: an int ID, then strings read with lengths
 * 256 and 32.
 */
namespace Assets.Scripts
{
	public class Club_User_Info_Response : CPacket
	{
		public Club_User_Info_Response()
		{
			cmd=170;//消息主码
			subcmd=4; //消息子码
		}
		
		public int dwUserID;			//用户ID
		public string dwFaceURL;		//头
		public string tchUserNickNm;	//用户名
		
		public override void read(ByteBuf buf)
		{
			dwUserID=buf.readInt();
			dwFaceURL = buf.readString(256);
			tchUserNickNm = buf.readString(32);
		}
		
		public override void write(ByteBuf buf)
		{
		}
	}
}
