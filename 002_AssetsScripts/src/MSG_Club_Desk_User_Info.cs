/*
 * One desk seat entry, a user ID and a status byte, used as the element type of
 * MSG_Club_Desk_Info_Hdr.userInfo under cmd 170/subcmd 4.
 */
namespace Assets.Scripts
{
    public class MSG_Club_Desk_User_Info : CPacket
    {
        public int dwUserID;

        public byte bStatus;

        public MSG_Club_Desk_User_Info()
        {
            base.cmd = 170;
            base.subcmd = 4;
        }

        public override void read(ByteBuf buf)
        {
            this.dwUserID = buf.readInt();
            this.bStatus = buf.readByte();
        }

        public override void write(ByteBuf buf)
        {
        }
    }
}
