/*
 * Header-only packet, command 180, subcommand 1: neither read nor write touches the buffer, so
 * only the header identifies it.
 */
namespace Assets.Scripts
{

    public class READY_GAME : CPacket
    {
        public READY_GAME()
        {
            base.cmd = 180;
            base.subcmd = 1;
        }

        public override void read(ByteBuf buf)
        {
            
        }

        public override void write(ByteBuf buf)
        {
            //这个报文没有参数，不需要任何处理
        }
    }
}
