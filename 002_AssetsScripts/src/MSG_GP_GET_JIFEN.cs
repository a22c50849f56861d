/*
 * Under cmd 160/subcmd 6, write sends only the user ID, club ID and a type byte. read decodes
 * those three fields followed by six int totals covering all-time and today counts, scores and
 * fees.
 */
namespace Assets.Scripts
{
    public class MSG_GP_GET_JIFEN : CPacket
    {
        public int uUserID;

        public int uClubID;

        public byte bType;

        public int iAllCount;

        public int iTodayCount;

        public int AllScore;

        public int TodayAllScore;

        public int iALLFee;

        public int iTodayFee;

        public MSG_GP_GET_JIFEN()
        {
            base.cmd = 160;
            base.subcmd = 6;
        }

        public override void read(ByteBuf buf)
        {
            this.uUserID = buf.readInt();
            this.uClubID = buf.readInt();
            this.bType = buf.readByte();
            // The six totals start after bType, so a reply has to repeat the three request fields
            // first, and each read overwrites all nine.
            this.iAllCount = buf.readInt();
            this.iTodayCount = buf.readInt();
            this.AllScore = buf.readInt();
            this.TodayAllScore = buf.readInt();
            this.iALLFee = buf.readInt();
            this.iTodayFee = buf.readInt();
        }

        public override void write(ByteBuf buf)
        {
            buf.writeInt(this.uUserID);
            buf.writeInt(this.uClubID);
            buf.writeByte(bType);
        }
    }
}
