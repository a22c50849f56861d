/*
 * Create-club request, cmd 170 subcmd 11: user ID, a 32-unit name field and the creation type
 * byte; only write is defined.
 */
using UnityEngine;

namespace Assets.Scripts
{
	public class _create_club : CPacket
	{
		public int iUserID;
		public string szClubName;
		public byte CreateClubtype;			// 0 免费创建 1 钻石创建


		public override void write(ByteBuf buf)
		{
			buf.writeInt(iUserID);
			buf.writeString(szClubName, 32);
			buf.writeByte(CreateClubtype);
		}
		public _create_club()
		{
			cmd = 170;
			subcmd = 11;
		}
	}

}
