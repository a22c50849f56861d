/*
 * Expression packet, command 220, subcommand 1, sent from one user to another: sender ID, receiver
 * ID and a one-byte expression ID.
 */
namespace Assets.Scripts
{
    using System.Runtime.CompilerServices;

    public class MSG_USerBiaoQing : CPacket
    {
        public int bSendUserID;
        public int bRecUserID;
        public byte bBiaoQingID;


        public MSG_USerBiaoQing()
        {
            base.cmd = 220;
            base.subcmd = 1;
        }

        public override void read(ByteBuf buf)
        {
            //将缓冲区中的数据写入到对象属性中
            bSendUserID = buf.readInt();
            bRecUserID = buf.readInt();
            bBiaoQingID = buf.readByte();
        }

        /// <summary>
        /// This mirrors read exactly with int, int, byte; changing either side alone breaks the
        /// round trip between sender and receiver.
        /// </summary>
        public override void write(ByteBuf buf)
        {
            //将对象属性值写入到缓冲区
            buf.writeInt(bSendUserID);
            buf.writeInt(bRecUserID);
            buf.writeByte(bBiaoQingID);
        } 
    }
}
