/*
 * Create-club reply read as club ID, a 32-unit name, user count, diamonds spent and the creator's
 * remaining diamonds; the 32 matches the name width in _create_club.
 */
using UnityEngine;

namespace Assets.Scripts
{
	public class _create_club_result : CPacket
	{
		public int dwClubID;
		public string tchClubNm;
		public int dwUserCnt;
		public int dwDiamod; //创建俱乐部消耗钻石
		public int dwUserDiamond; //创建者身上剩余的钻石

		public override void read(ByteBuf buf)
		{
			dwClubID = buf.readInt();
			tchClubNm = buf.readString(32);
			dwUserCnt = buf.readInt();
			dwDiamod = buf.readInt();
			dwUserDiamond = buf.readInt();
		}
		public _create_club_result()
		{
		}
	}
}
