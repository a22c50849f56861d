/*
 * Decodes packet command 180, subcommand 1, whose body is one int user ID; write adds no body.
 */
namespace Assets.Scripts
{
    using System.Runtime.CompilerServices;

    public class VipDeskDismissNotify : CPacket
    {
        public int iUserID;

        public VipDeskDismissNotify()
        {
            base.cmd = 180;
            base.subcmd = 1;
        }

        public override void read(ByteBuf buf)
        {
            iUserID = buf.readInt();
        }

        public override void write(ByteBuf buf)
        {

        }
    }
}
