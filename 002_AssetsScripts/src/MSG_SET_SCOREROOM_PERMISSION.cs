/*
 * Carries a club's score-room permission setting under cmd 170, subcmd 25 as four ints, read and
 * written in the same order, so request and reply share one layout.
 */
using UnityEngine;

namespace Assets.Scripts
{
	public class MSG_SET_SCOREROOM_PERMISSION : CPacket
	{
		public int iUserID; //玩家ID
		public int iClubID;
		public int iAllUseJewel;
		public int iPower;

		public override void read(ByteBuf buf)
		{
			iUserID = buf.readInt();
			iClubID = buf.readInt();
			iAllUseJewel = buf.readInt();
			iPower = buf.readInt();
		}
		public override void write(ByteBuf buf)
		{
			buf.writeInt(iUserID);
			buf.writeInt(iClubID);
			buf.writeInt(iAllUseJewel);
			buf.writeInt(iPower);
		}
		public MSG_SET_SCOREROOM_PERMISSION()
		{
			cmd = 170;
			subcmd = 25;
		}
	}
}
