/*
 * Reply under cmd 160/subcmd 5 with an int uLen and a 65-wide chShareData string, read and written
 * in the same order.
 */
namespace Assets.Scripts
{
    public class MSG_GP_GET_SHARE_DATA_R : CPacket
    {
        public int uLen;

        public string chShareData;

        public MSG_GP_GET_SHARE_DATA_R()
        {
            base.cmd = 160;
            base.subcmd = 5;
        }

        public override void read(ByteBuf buf)
        {
            this.uLen = buf.readInt();
            // The width stays 65 whatever uLen holds.
            this.chShareData = buf.readString(65);
        }

        public override void write(ByteBuf buf)
        {
            buf.writeInt(uLen);
            buf.writeString(this.chShareData, 65);
        }
    }
}
