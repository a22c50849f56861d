/*
 * Request under cmd 170/subcmd 17 that writes the user ID, club ID, type and page as four ints,
 * and overrides only write.
 */
namespace Assets.Scripts
{
    public class MSG_GET_TOTAL_RECORD_JIFEN : CPacket
    {
        public int iUserID;

        public int iClubID;

        public int iType;

        public int iPage;

        public MSG_GET_TOTAL_RECORD_JIFEN()
        {
            cmd = 170;
            subcmd = 17;
        }

        public override void write(ByteBuf buf)
        {
            buf.writeInt(iUserID);
            buf.writeInt(iClubID);
            buf.writeInt(iType);
            buf.writeInt(iPage);
        }
    }
}
