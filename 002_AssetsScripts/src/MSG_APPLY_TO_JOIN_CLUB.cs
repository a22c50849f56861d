/*
 * Club join application under cmd 170/subcmd 12, carrying a type byte, applicant, inviter and club
 * IDs, a club type byte and the club name. Because read and write follow the same field order, a
 * packet built by write is laid out the way read expects.
 */
namespace Assets.Scripts
{
    public class MSG_APPLY_TO_JOIN_CLUB : CPacket
    {
        public byte type;

        public int iUserID;

        public int iInviterID;

        public int iclubID;

        public byte bClubType;

        public string szClubName;

        public MSG_APPLY_TO_JOIN_CLUB()
        {
            base.cmd = 170;
            base.subcmd = 12;
        }

        public override void read(ByteBuf buf)
        {
            this.type = buf.readByte();
            this.iUserID = buf.readInt();
            this.iInviterID = buf.readInt();
            this.iclubID = buf.readInt();
            // bClubType is one byte between iclubID and the 50-wide name, so changing its width
            // would shift the name.
            this.bClubType = buf.readByte();
            this.szClubName = buf.readString(50);
        }

        public override void write(ByteBuf buf)
        {
            buf.writeByte(type);
            buf.writeInt(this.iUserID);
            buf.writeInt(this.iInviterID);
            buf.writeInt(this.iclubID);
            buf.writeByte(bClubType);
            // The club name is written as a fixed 50-wide field, matching read.
            buf.writeString(this.szClubName, 50);
        }
    }
}
