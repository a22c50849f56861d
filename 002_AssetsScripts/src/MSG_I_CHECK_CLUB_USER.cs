/*
 * Club user check packet (cmd 170, subcmd 26): the request sends only the user and club IDs, while
 * the reply adds a leading result byte and a 50-unit name field.
 */
using UnityEngine;

namespace Assets.Scripts
{
	public class MSG_I_CHECK_CLUB_USER : CPacket
	{
		public byte bRet;
		public int UserID;
		public int ClubID;
		public  string chUserNm;//count 50

		public override void read(ByteBuf buf)
		{
			bRet = buf.readByte();
			UserID = buf.readInt();
			ClubID = buf.readInt();
			chUserNm = buf.readString(50);

		}
		public override void write(ByteBuf buf)
		{
			buf.writeInt(UserID);
			buf.writeInt(ClubID);
		}

		public MSG_I_CHECK_CLUB_USER()
		{
			cmd = 170;
			subcmd = 26;
		}
	}
}
