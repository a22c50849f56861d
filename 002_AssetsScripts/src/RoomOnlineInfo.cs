/*
 * Online counts for one room: uGameName and uRoomId as ints, then the two shorts uOnlienCnt and
 * uVirCnt, in the same order for read and write; cmd and subcmd stay zero.
 */
using UnityEngine;

namespace Assets.Scripts
{
	public class RoomOnlineInfo : CPacket
	{
		public int uGameName;
		public int uRoomId;
		public  short uOnlienCnt;
        public short uVirCnt;

		public override void read(ByteBuf buf)
		{
			uGameName = buf.readInt();
			uRoomId = buf.readInt();
			uOnlienCnt = buf.readShort();
            uVirCnt = buf.readShort();
		}
		public override void write(ByteBuf buf)
		{
			buf.writeInt(uGameName);
			buf.writeInt(uRoomId);
			buf.writeShort(uOnlienCnt);
            buf.writeShort(uVirCnt);
		}
		public RoomOnlineInfo()
		{
			cmd = 0;
			subcmd = 0;
		}
	}
}
