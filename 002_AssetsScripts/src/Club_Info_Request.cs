/*
 * Outgoing club info request, cmd 0xAA and subcmd 3. It writes the club ID, room ID and user ID as
 * ints, then the refresh flag as one byte, and reads nothing.
 */
using System;
using XLua;

namespace Assets.Scripts
{
    public class Club_Info_Request : CPacket
    {
        public int dwClubID;
        public int dwRoomId;
        public int dwUserID;
        public Byte bRefreshSts;

        public Club_Info_Request()
        {
            cmd = 0xAA;
            subcmd = 0x03;
        }
        public override void read(ByteBuf buf)
        {
        }
        public override void write(ByteBuf buf)
        {
            buf.writeInt(dwClubID);
            buf.writeInt(dwRoomId);
            buf.writeInt(dwUserID);
            buf.writeByte(bRefreshSts);
        }
    }
}
