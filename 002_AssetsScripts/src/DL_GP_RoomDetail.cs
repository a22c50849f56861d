/*
 * Carries a room count byte and a list of RoomOnlineInfo entries, which read and write handle in
 * the same order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts
{
    public class DL_GP_RoomDetail : CPacket
    {
        public byte bRoomCnt;

        public List<RoomOnlineInfo> m_RoomInfo;

        public DL_GP_RoomDetail()
        {
            base.cmd = 0;
            base.subcmd = 0;
        }

        public override void read(ByteBuf buf)
        {
            // bRoomCnt is stored as read, and the list length comes from readObjectArray, not from
            // this byte.
            this.bRoomCnt = buf.readByte();
            this.m_RoomInfo = buf.readObjectArray<RoomOnlineInfo>();
        }

        public override void write(ByteBuf buf)
        {
            buf.writeByte(bRoomCnt);
            // The Cast is needed because a List<RoomOnlineInfo> is not a List<CPacket>, and
            // m_RoomInfo must be non-null here or Cast throws.
            buf.writeObjectArray(m_RoomInfo.Cast<CPacket>().ToList<CPacket>());
        }
    }
}
