/*
 * Invitation from one user to a friend under cmd 170/subcmd 6, carrying a nickname, desk password,
 * club name and four option bytes. read and write walk the same order with string widths 20, 20
 * and 32, so a packet written here is laid out as read expects.
 */
namespace Assets.Scripts
{
    public class MSG_Club_Invite_Friend : CPacket
    {
        public int dwUserID;
        public int dwFriendID;
        public string nickName;
        public string DeskPassWord;
        public string clubName;
        public byte bPlayKind;
        public byte bPayKind;
        public byte bGamepPlayName;
        public byte bDeskProperty;
        public MSG_Club_Invite_Friend()
        {
            base.cmd = 170;
            base.subcmd = 6;
        }

        public override void read(ByteBuf buf)
        {
            this.dwUserID = buf.readInt();
            this.dwFriendID = buf.readInt();
            this.nickName = buf.readString(20);
            this.DeskPassWord = buf.readString(20);
            this.clubName = buf.readString(32);
            // The four single-byte settings follow the strings and are carried as raw bytes
            // without interpretation.
            this.bPlayKind = buf.readByte();
            this.bPayKind = buf.readByte();
            this.bGamepPlayName = buf.readByte();
            this.bDeskProperty = buf.readByte();
        }

        public override void write(ByteBuf buf)
        {
            buf.writeInt(dwUserID);
            buf.writeInt(dwFriendID);
            // These widths must stay equal to the ones in read, or a written packet would no
            // longer decode.
            buf.writeString(nickName, 20);
            buf.writeString(DeskPassWord, 20);
            buf.writeString(clubName, 32);
            buf.writeByte(bPlayKind);
            buf.writeByte(bPayKind);
            buf.writeByte(bGamepPlayName);
            buf.writeByte(bDeskProperty);
        }
    }
}
