/*
 * Works in both directions under cmd 160/subcmd 2. write sends a lookup made of a name ID, a
 * 20-wide desk password, a club ID and a desk property byte. read decodes a header and a list of
 * MSG_GP_GetDetailRecordSheetRes rows.
 */
using System.Collections.Generic;

namespace Assets.Scripts
{
    public class MSG_GP_DetailRecordSheetRes : CPacket
    {
        public MSG_Send_hdr hdrl;

        public List<MSG_GP_GetDetailRecordSheetRes> DetailRecordSheetRes;

        public int iNameID;
        public string szDeskPassWord;

        public int ClubID;

        public byte DeskProperty;

        public MSG_GP_DetailRecordSheetRes()
        {
            base.cmd = 160;
            base.subcmd = 2;
        }

        public override void read(ByteBuf buf)
        {
            this.hdrl = buf.readObject<MSG_Send_hdr>();
            this.DetailRecordSheetRes = buf.readObjectArray<MSG_GP_GetDetailRecordSheetRes>();
        }

        public override void write(ByteBuf buf)
        {
            // read fills none of these four fields, so they must be set before sending.
            buf.writeInt(iNameID);
            buf.writeString(szDeskPassWord, 20);
            buf.writeInt(ClubID);
            buf.writeByte(DeskProperty);
        }
    }
}
