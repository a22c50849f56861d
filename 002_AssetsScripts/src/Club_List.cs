/*
 * Club list exchange with cmd 0xAA and subcmd 2: write sends only the user ID, while read fills a
 * header object and then an array of Club_info_response entries.
 */
using System.Collections.Generic;
using XLua;

namespace Assets.Scripts
{
    public class Club_List : CPacket
    {
        public MSG_Send_hdr hdrl;
        public List<Club_info_response> listItem;

        public int dwUserID;

        public Club_List()
        {
            cmd = 0xAA;
            subcmd = 0x02;
        }
        public override void read(ByteBuf buf)
        {
            hdrl = buf.readObject<MSG_Send_hdr>();
            // The header is read before the array, so this order must match the incoming data.
            listItem = buf.readObjectArray<Club_info_response>();
        }
        public override void write(ByteBuf buf)
        {
            buf.writeInt(dwUserID);
        }
    }
}
