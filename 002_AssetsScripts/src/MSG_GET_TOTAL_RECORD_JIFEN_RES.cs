/*
 * Response that reads a MSG_Send_hdr and then a list of MSG_GET_RECORD_JIFEN_RES entries, and like
 * its elements it sets no cmd or subcmd.
 */
using System.Collections.Generic;

namespace Assets.Scripts
{
    public class MSG_GET_TOTAL_RECORD_JIFEN_RES : CPacket
    {
        public MSG_Send_hdr hdrl;

        public List<MSG_GET_RECORD_JIFEN_RES> TotalRecordJifenRes;

        public MSG_GET_TOTAL_RECORD_JIFEN_RES()
        {
        }

        public override void read(ByteBuf buf)
        {
            this.hdrl = buf.readObject<MSG_Send_hdr>();
            TotalRecordJifenRes = buf.readObjectArray<MSG_GET_RECORD_JIFEN_RES>();
        }        
    }
}
