/*
 * Outgoing request with cmd 0xAA and subcmd 20 that writes the user ID and then the club ID as two
 * ints; only write is overridden.
 */
using XLua;

namespace Assets.Scripts
{
    public class Club_tast_Request : CPacket
    {
        public int dwUserID;
        public int IClubID;

        public Club_tast_Request()
        {
            cmd = 0xAA;
            subcmd = 20;
        }
        public override void write(ByteBuf buf)
        {
            buf.writeInt(dwUserID);
            buf.writeInt(IClubID);
        }
    }
}
