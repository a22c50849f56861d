/*
 * Response under cmd 137/subcmd 5 with a result code, nUse, a message-type byte and one nested
 * SysMsgItem, which read and write handle in the same field order.
 */
namespace Assets.Scripts
{
    public class GP_SysMsgRes : CPacket
    {
        public int nResCode;

        public int nUse;

        public byte nMsgType;

        public SysMsgItem Msg;

        public GP_SysMsgRes()
        {
            base.cmd = 137;
            base.subcmd = 5;
        }

        public override void read(ByteBuf buf)
        {
            this.nResCode = buf.readInt();
            this.nUse = buf.readInt();
            this.nMsgType = buf.readByte();
            // Msg comes last and is decoded with SysMsgItem's own layout, so it has to follow
            // nMsgType.
            this.Msg = buf.readObject<SysMsgItem>();
        }

        public override void write(ByteBuf buf)
        {
            buf.writeInt(this.nResCode);
            buf.writeInt(this.nUse);
            buf.writeByte(nMsgType);
            buf.writeObject(this.Msg);
        }
    }
}
