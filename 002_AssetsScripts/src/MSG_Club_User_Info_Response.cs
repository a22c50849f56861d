/*
 * One club member row: a user ID, a 32-wide nickname, a status byte, an admin flag and iUserPoint,
 * decoded in that order. It is the element type read by MSG_Club_User_Info_List, and write sends
 * nothing.
 */
namespace Assets.Scripts
{
    public class MSG_Club_User_Info_Response : CPacket
    {
        public int dwUserID;
        public string tchUserNickNm;
        public byte bStatus;
        public bool bIsAdminer;
        public int iUserPoint;
        public MSG_Club_User_Info_Response()
        {
            base.cmd = 170;
            base.subcmd = 4;
        }

        public override void read(ByteBuf buf)
        {
            this.dwUserID = buf.readInt();
            this.tchUserNickNm = buf.readString(32);
            this.bStatus = buf.readByte();
            this.bIsAdminer = buf.readBoolean();
            this.iUserPoint = buf.readInt();
        }

        public override void write(ByteBuf buf)
        {
        }
    }
}
