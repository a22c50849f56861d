/*
 * Outgoing club info request. Write emits the club, room and user IDs as ints, then a one-byte
 * refresh flag; read does nothing.
 */
namespace Assets.Scripts
{
	public class MSG_GR_Club_Info_Request : CPacket
	{
		public MSG_GR_Club_Info_Request(){
			cmd=170;      //消息主码
			subcmd=4;	  //消息子码
		}
		
				
		public int dwClubID;
		public int dwRoomId;
		public int dwUserID;
		public byte bRefreshSts;		
		
		public override void read(ByteBuf buf)
		{
			
		}
		
		public override void write(ByteBuf buf)
		{
			buf.writeInt(dwClubID);
			buf.writeInt(dwRoomId);
			buf.writeInt(dwUserID);
			buf.writeByte(bRefreshSts);
		}
	}
}
