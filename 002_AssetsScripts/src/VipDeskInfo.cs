/*
 * Send-only VIP desk query, command 181, subcommand 2: write puts the desk index with writeInt,
 * and read decodes nothing.
 */
namespace Assets.Scripts
{

    public class VipDeskInfo : CPacket
    {
        public int byDeskIndex;         //桌子号

        public VipDeskInfo()
        {
            base.cmd = 181;
            base.subcmd = 2;
        }

        public override void read(ByteBuf buf)
        {
            
        }

        public override void write(ByteBuf buf)
        {
            buf.writeInt(byDeskIndex);
        }
    }
}
