/*
 * Decodes packet command 102, subcommand 5 by reading its whole body as one UserInfoStruct, so it
 * shares that record's wire layout; write adds no body.
 */
namespace Assets.Scripts
{
    public class MSG_GR_R_UserCome : CPacket
    {
        public UserInfoStruct pUserInfoStruct;              //自己以外的用户

        public MSG_GR_R_UserCome()
        {
            base.cmd = 102;
            base.subcmd = 5;
        }

        public override void read(ByteBuf buf)
        {
            //将缓冲区中的数据写入到对象的各个字段中
            pUserInfoStruct = buf.readObject<UserInfoStruct>();
        }

        public override void write(ByteBuf buf)
        {

        }
    }
}
