/*
 * Decodes packet command 102, subcommand 7: a user ID read as an int, then the desk number and
 * seat as one byte each, in that order. write adds no body.
 */
namespace Assets.Scripts
{
    using System.Runtime.CompilerServices;

    public class MSG_GR_R_UserCut : CPacket
    {
        public int dwUserID;
        public byte bDeskNO;
        public byte bDeskStation;

        public MSG_GR_R_UserCut()
        {
            base.cmd = 102;
            base.subcmd = 7;
        }

        public override void read(ByteBuf buf)
        {
            //将缓冲区数据写入到对应的对象字段中
            dwUserID = buf.readInt();
            bDeskNO = buf.readByte();
            bDeskStation = buf.readByte();
        }

        public override void write(ByteBuf buf)
        {

        }
    }
}
