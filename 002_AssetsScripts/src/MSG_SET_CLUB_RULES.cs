/*
 * Sets a club's rules text under cmd 170, subcmd 15; read and write share one layout, two ints and
 * then a fixed 40-unit string, so the class serves both directions.
 */
using UnityEngine;

namespace Assets.Scripts
{
	public class MSG_SET_CLUB_RULES : CPacket
	{
		public int iUserID; //玩家ID
		public int iClubID;
		public string szRules;//count 40

		public override void write(ByteBuf buf)
		{
			buf.writeInt(iUserID);
			buf.writeInt(iClubID);
			buf.writeString(szRules,40);
		}
		public override void read(ByteBuf buf)
		{
			iUserID = buf.readInt();
			iClubID = buf.readInt();
			szRules = buf.readString(40);
		}


		public MSG_SET_CLUB_RULES()
		{
			cmd = 170;
			subcmd = 15;
		}
	}
}
