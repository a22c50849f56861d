/*
 * Decodes a MSG_Send_hdr followed by an array of MSG_Club_Desk_Info_Hdr desks, each parsed by that
 * class's read, and the header has to come first because the desks follow it.
 */
using System.Collections.Generic;

namespace Assets.Scripts
{
    public class MSG_Club_Desk_Info_List : CPacket
    {
        public MSG_Send_hdr hdrl;

        public List<MSG_Club_Desk_Info_Hdr> Club_Desk_Info_List;

        public MSG_Club_Desk_Info_List()
        {
            base.cmd = 170;
            base.subcmd = 5;
        }

        public override void read(ByteBuf buf)
        {
            this.hdrl = buf.readObject<MSG_Send_hdr>();
            this.Club_Desk_Info_List = buf.readObjectArray<MSG_Club_Desk_Info_Hdr>();
        }

        public override void write(ByteBuf buf)
        {
        }
    }
}
