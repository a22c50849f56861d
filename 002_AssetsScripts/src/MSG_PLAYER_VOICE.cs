/*
 * Voice packet, command 212, subcommand 1, pairing a user ID with an address string. read and
 * write use the same layout, an int then a string of fixed width 256, so one class both sends and
 * decodes it.
 */
namespace Assets.Scripts
{
    using System.Runtime.CompilerServices;

    public class MSG_PLAYER_VOICE : CPacket
    {
        public int userID;
        public string playerVoiceAddress;
        public MSG_PLAYER_VOICE()
        {
            base.cmd = 212;
            base.subcmd = 1;
        }

        public override void read(ByteBuf buf)
        {
            userID = buf.readInt();
            playerVoiceAddress = buf.readString(256);
        }

        public override void write(ByteBuf buf)
        {
            //将对象的属性值赋给缓冲区
            buf.writeInt(userID);
            buf.writeString(playerVoiceAddress, 256);
        }
    }
}
