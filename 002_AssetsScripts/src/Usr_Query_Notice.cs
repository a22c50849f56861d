/*
 * Notice query request with cmd and subcmd both 0xC0, sending only the user ID; read is empty, so
 * no reply data is parsed into this object.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class Usr_Query_Notice : CPacket
    {
        public int dwUserID;
        public override void read(ByteBuf buf)
        {
        }
        public override void write(ByteBuf buf)
        {
            buf.writeInt(dwUserID);
        }
        public Usr_Query_Notice()
        {
            cmd = 192;//0xC0
            subcmd = 192;//0xC0
        }
    }
}
