/*
 * Packet under command 0x385 whose two directions differ. write sends roleId, token, city, version
 * and trueip, while read takes back only roleId and token.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class PbBegin : CPacket
    {
        public int roleId;
        public string token;
        public string city;
        public string version;
        public string trueip;
        public override void read(ByteBuf buf)
        {
            roleId = buf.NReadInt();
            token = buf.NReadString();
        }
        public override void write(ByteBuf buf)
        {
            buf.NWriteInt(roleId);
            buf.NWriteString(token);
            buf.NWriteString(city);
            buf.NWriteString(version);
            buf.NWriteString(trueip);
        }

        public PbBegin()
        {
            this.cmd = 0x385;
        }
    }
}
