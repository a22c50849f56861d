/*
 * Club notice with cmd 0xAA and subcmd 1 that can be both sent and received: an ID, club ID, club
 * name, type byte and message.
 */
using XLua;

namespace Assets.Scripts
{
    public class Club_Notice_Data : CPacket
    {
        public int messageID;
        public int dwClubID;
        public string chClubNm;
        public byte bType;
        public string tchMsg;

        public Club_Notice_Data()
        {
            cmd = 0xAA;
            subcmd = 0x01;
        }
        /// <summary>
        /// read and write mirror each other field by field, with the same string sizes, 32 for the
        /// name and 256 for the message, so a change to one must be made to the other.
        /// </summary>
        public override void read(ByteBuf buf)
        {
            messageID = buf.readInt();
            dwClubID = buf.readInt();
            chClubNm = buf.readString(32);
            bType = buf.readByte();
            tchMsg = buf.readString(256);
        }
        public override void write(ByteBuf buf)
        {
            buf.writeInt(messageID);
            buf.writeInt(dwClubID);
            buf.writeString(chClubNm, 32);
            buf.writeByte(bType);
            buf.writeString(tchMsg, 256);
        }
    }
}
