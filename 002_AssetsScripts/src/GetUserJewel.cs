/*
 * Response under cmd 193/subcmd 3 whose body is a single int, iJewels, which read decodes, while
 * write sends nothing.
 */
namespace Assets.Scripts
{
    public class GetUserJewel : CPacket
    {
        public int iJewels;

        public GetUserJewel()
        {
            base.cmd = 193;
            base.subcmd = 3;
        }

        public override void read(ByteBuf buf)
        {
            this.iJewels = buf.readInt();
        }

        public override void write(ByteBuf buf)
        {
        }
    }
}
