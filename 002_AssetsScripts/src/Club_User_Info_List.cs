/*
 * Decodes a club member list reply: a MSG_Send_hdr header read first, then an array of
 * Club_User_Info_Response entries read from the same buffer.
 */
using System.Collections.Generic;

namespace Assets.Scripts
{
	public class Club_User_Info_List : CPacket
	{
		public MSG_Send_hdr hdrl;
		public List<Assets.Scripts.Club_User_Info_Response> User_Info;	//加入申请列表
		public Club_User_Info_List()
		{
			cmd=170;//消息主码
			subcmd=4;			//消息子码
		}
		
		public override void read(ByteBuf buf)
		{
			hdrl=buf.readObject<MSG_Send_hdr>();
			User_Info = buf.readObjectArray<Club_User_Info_Response>();
		}
		
		public override void write(ByteBuf buf)
		{
		}
	}
}
