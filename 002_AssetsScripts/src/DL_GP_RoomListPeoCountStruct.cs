/*
 * Holds the online headcount for one room list entry under cmd 101/subcmd 4, with read and write
 * mirroring each other field for field.
 */
namespace Assets.Scripts
{
    public class DL_GP_RoomListPeoCountStruct : CPacket
    {
        public int uID;

        public int uOnLineCount;

        public int uVirtualUser;

        public DL_GP_RoomListPeoCountStruct()
        {
            base.cmd = 101;
            base.subcmd = 4;
        }

        public override void read(ByteBuf buf)
        {
            this.uID = buf.readInt();
            this.uOnLineCount = buf.readInt();
            // uVirtualUser travels as a short on the wire and is widened to int here, and write
            // emits it as a short again.
            this.uVirtualUser = buf.readShort();
        }

        public override void write(ByteBuf buf)
        {
            buf.writeInt(this.uID);
            buf.writeInt(this.uOnLineCount);
            buf.writeShort(this.uVirtualUser);
        }
    }
}
