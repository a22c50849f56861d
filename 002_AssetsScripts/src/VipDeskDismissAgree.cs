/*
 * Dismiss-vote packet for a VIP desk, command 0xb5, subcommand 1.
 */
namespace Assets.Scripts
{
    using System.Runtime.CompilerServices;

    public class VipDeskDismissAgree : CPacket
    {
        public int iUserID;
        public byte bAgree;         //0 1


        public VipDeskDismissAgree()
        {
            base.cmd = 0xb5; //181
            base.subcmd = 1;
        }

        public override void read(ByteBuf buf)
        {
            iUserID = buf.readInt();
            bAgree = buf.readByte();
        }

        /// <summary>
        /// Only the agree byte is sent. iUserID is filled only by read, so the outgoing and
        /// incoming layouts differ.
        /// </summary>
        public override void write(ByteBuf buf)
        {
            buf.writeByte(bAgree);
        }
    }
}
