/*
 * Decodes a MSG_Send_hdr and then an array of MSG_Club_User_Info_Response members, sharing cmd
 * 170/subcmd 4 with its element type and with MSG_Club_Desk_User_Info.
 */
using System.Collections.Generic;

namespace Assets.Scripts
{
    public class MSG_Club_User_Info_List : CPacket
    {
        public MSG_Send_hdr hdrl;

        public List<MSG_Club_User_Info_Response> User_Info;

        public MSG_Club_User_Info_List()
        {
            base.cmd = 170;
            base.subcmd = 4;
        }

        public override void read(ByteBuf buf)
        {
            hdrl = buf.readObject<MSG_Send_hdr>();
            User_Info = buf.readObjectArray<MSG_Club_User_Info_Response>();
        }

        public override void write(ByteBuf buf)
        {
        }
    }
}
