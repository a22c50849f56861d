/*
 * Score-room rule settings for a club, cmd 170 subcmd 24, serialized the same way in both
 * directions: two IDs, a fixed 16-unit string, then two ints.
 */
using UnityEngine;

namespace Assets.Scripts
{
	public class MSG_SET_SCOREROOM_RULES : CPacket
	{
		public int iUserID; //玩家ID
		public int iClubID;
		public string cServiceCharge;
		public int iBasePoint;
		public int iBMinus;

		public override void read(ByteBuf buf)
		{
			iUserID = buf.readInt();
			iClubID = buf.readInt();
			// The 16 here must match the 16 in write, or every later field would be read from the
			// wrong offset.
			cServiceCharge = buf.readString(16);
			iBasePoint = buf.readInt();
			iBMinus = buf.readInt();
		}
		public override void write(ByteBuf buf)
		{
			buf.writeInt(iUserID);
			buf.writeInt(iClubID);
			buf.writeString(cServiceCharge, 16);
			buf.writeInt(iBasePoint);
			buf.writeInt(iBMinus);
		}
		public MSG_SET_SCOREROOM_RULES()
		{
			cmd = 170;
			subcmd = 24;
		}
	}
}
