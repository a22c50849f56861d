/*
 * Rename message under cmd 170/subcmd 13: a type byte, a user ID, a club ID and a 50-wide name,
 * with read and write in matching order.
 */
namespace Assets.Scripts
{
    public class MSG_CHANGE_NAME : CPacket
    {
        public byte type;

        public int iUserID;

        public int ClubID;

        public string szName;

        public MSG_CHANGE_NAME()
        {
            base.cmd = 170;
            base.subcmd = 13;
        }

        public override void read(ByteBuf buf)
        {
            this.type = buf.readByte();
            this.iUserID = buf.readInt();
            this.ClubID = buf.readInt();
            // The name width of 50 has to agree on both sides, and write uses the same width.
            this.szName = buf.readString(50);
        }

        public override void write(ByteBuf buf)
        {
            buf.writeByte(type);
            buf.writeInt(this.iUserID);
            buf.writeInt(this.ClubID);
            buf.writeString(this.szName, 50);
        }
    }
}
