/*
 * Reads three user IDs, then three chair bytes, then three value bytes. The layout is grouped by
 * field, not by user.
 */
namespace Assets.Scripts
{
	/**
 * 桌子信息,服务器->客户端,943
 */
	public class MSG_GR_DeskUser_PF : CPacket
	{


		//属性:
		public int[] dwUserID;
		public byte[] cbUser1Chair;
		public byte[] cbUser1PFvalue;

		public override void read(ByteBuf buf)
		{
			dwUserID=buf.readInts(3);
			cbUser1Chair=buf.readBytes(3);
			cbUser1PFvalue=buf.readBytes(3);
		}
	}
}
