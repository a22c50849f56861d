/*
 * Desk run-out packet, command 0xb5, subcommand 0, carrying a success flag, a byte desk index and
 * a user ID.
 */
namespace Assets.Scripts
{
    using System.Runtime.CompilerServices;

    public class VipDeskRunOut : CPacket
    {
        public byte bSuccess;               //成功标志0 1
        public byte byDeskIndex;
        public int iUserID;

        public VipDeskRunOut()
        {
            base.cmd = 0xb5; //181
            base.subcmd = 0;
        }

        public override void read(ByteBuf buf)
        {
            bSuccess = buf.readByte();
            byDeskIndex = buf.readByte();
            iUserID = buf.readInt();
        }

        /// <summary>
        /// Writes the same byte, byte, int sequence that read consumes, matching it field for
        /// field.
        /// </summary>
        public override void write(ByteBuf buf)
        {
            buf.writeByte(bSuccess);
            buf.writeByte(byDeskIndex);
            buf.writeInt(iUserID);
        }
    }
}
