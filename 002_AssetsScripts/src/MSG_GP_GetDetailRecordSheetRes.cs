/*
 * One detailed record row under cmd 160/subcmd 2 with a name ID, game name, desk password, four
 * seats of data, play time, club, desk property, play kind, a 128-wide log file name and a sheet
 * ID. It is the element type of MSG_GP_DetailRecordSheetRes's list.
 */
namespace Assets.Scripts
{
    public class MSG_GP_GetDetailRecordSheetRes : CPacket
    {
        public int iNameID;
        public string szGameName;
        public string szDeskPassWord;
        public string[] szNickName;
        public int[] iUserID;
        public int[] iScore;
        public long i64PlayTime;
        public int ClubID;
        public byte DeskProperty;
        public byte PlayKind;
        public string LogFileNM;
        public int uSheetID;
        public int userId;
        public MSG_GP_GetDetailRecordSheetRes()
        {
            base.cmd = 160;
            base.subcmd = 2;
        }

        public override void read(ByteBuf buf)
        {
            iNameID = buf.readInt();
            szGameName = buf.readString(20);
            szDeskPassWord = buf.readString(20);
            // Three 4-entry arrays follow: nicknames at width 50 each, then user IDs, then scores.
            szNickName = buf.readStringS(4, 50);
            iUserID = buf.readInts(4);
            iScore = buf.readInts(4);
            i64PlayTime = buf.readLong();
            ClubID = buf.readInt();
            DeskProperty = buf.readByte();
            PlayKind = buf.readByte();
            LogFileNM = buf.readString(128);
            uSheetID = buf.readInt();
        }

        public override void write(ByteBuf buf)
        {
            // write starts with userId, which read never sets, and leaves out the name, seat
            // arrays, play time and sheet ID, so userId has to be filled before sending.
            buf.writeInt(userId);
            buf.writeString(szDeskPassWord, 20);
            buf.writeInt(ClubID);
            buf.writeByte(DeskProperty);
            buf.writeByte(PlayKind);
            buf.writeString(LogFileNM, 128);
        }
    }
}
