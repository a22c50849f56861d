/*
 * Decodes packet command 102, subcommand 6, whose body is only a user ID read as one int; write
 * adds no body.
 */
namespace Assets.Scripts
{
    public class MSG_GR_R_UserLeft : CPacket
    {
        public int dwUserID;

        public MSG_GR_R_UserLeft()
        {
            base.cmd = 102;
            base.subcmd = 6;
        }

        public override void read(ByteBuf buf)
        {
            //将缓冲区数据写入到对应的对象字段中
            dwUserID = buf.readInt();
        }

        public override void write(ByteBuf buf)
        {

        }
    }
}
