/*
 * Packet for cmd 170, subcmd 16 that sends a user ID, a target club ID and a list of club IDs, and
 * reads back the two IDs plus success, failure and total counts.
 */
using UnityEngine;

namespace Assets.Scripts
{
	public class MSG_I_ADD_CLUB_TO_JIFEN : CPacket
	{
		public int iUserID; //玩家ID
		public int iJiFenClubID;
		public int iCnt; //积分俱乐部个数
		public int[] iClubID;
		//结果
		public int iSuccessCnt;

		public int iFailCnt;

		public int iALLCnt;

		/// <summary>
		/// The reply layout differs from the request: after the two IDs come three counts instead
		/// of the club list.
		/// </summary>
		public override void read(ByteBuf buf)
		{
			iUserID = buf.readInt();
			iJiFenClubID = buf.readInt();
			iSuccessCnt = buf.readInt();
			iFailCnt = buf.readInt();
			iALLCnt = buf.readInt();
		}

		public override void write(ByteBuf buf)
		{
			buf.writeInt(iUserID);
			buf.writeInt(iJiFenClubID);
			buf.writeInts(iClubID);
		}

		public MSG_I_ADD_CLUB_TO_JIFEN()
		{
			cmd = 170;
			subcmd = 16;
		}
	}
}
