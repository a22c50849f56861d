/*
 * Room dissolve packet, cmd 170 subcmd 9: the request sends club, user, room and desk IDs plus a
 * 20-unit password, and the reply puts the uResult code before those same fields.
 */
using UnityEngine;

namespace Assets.Scripts
{
	//返回 解散房间 是否成功
	public class _club_desk_dissolve : CPacket
	{
		public int uResult; //	0 成功  1 VIP等级不足  2 不是解散人  3 已解散
		public int uClubID;
		public int uUserID;
		public int uRoomID;
		public int uDeskID;
		public string szPassWord;//20
        
		public _club_desk_dissolve()
		{
			cmd = 170;
			subcmd = 9;
		}

		public override void read(ByteBuf buf)
		{
			uResult = buf.readInt();
			uClubID = buf.readInt();
			uUserID = buf.readInt();
			uRoomID = buf.readInt();
			uDeskID = buf.readInt();
			szPassWord = buf.readString(20);
        }

        public override void write(ByteBuf buf)
		{
            buf.writeInt(uClubID);
			buf.writeInt(uUserID);
			buf.writeInt(uRoomID);
			buf.writeInt(uDeskID);
			buf.writeString(szPassWord, 20);
		}
	};

}
