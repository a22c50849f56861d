/*
 * Request under cmd 160/subcmd 4 that writes iNameID and uSheetID as two ints, while its read
 * consumes nothing.
 */
namespace Assets.Scripts
{
    public class MSG_GP_GET_SHARE_DATA : CPacket
    {
        public int iNameID;

        public int uSheetID;

        public MSG_GP_GET_SHARE_DATA()
        {
            base.cmd = 160;
            base.subcmd = 4;
        }

        public override void read(ByteBuf buf)
        {
        }

        public override void write(ByteBuf buf)
        {
            buf.writeInt(this.iNameID);
            buf.writeInt(this.uSheetID);
        }
    }
}
