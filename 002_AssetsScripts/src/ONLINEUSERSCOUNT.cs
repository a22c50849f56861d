/*
 * Online player count, cmd 119 subcmd 1, a single int read and written the same way.
 */
using UnityEngine;

namespace Assets.Scripts
{
	//在线人数
    public class ONLINEUSERSCOUNT : CPacket
	{
		public int uiLogonPeopCount;//人数


        public override void read(ByteBuf buf)
        {
            uiLogonPeopCount = buf.readInt();
        }
        public override void write(ByteBuf buf)
        {
            buf.writeInt(uiLogonPeopCount);
        }
        public ONLINEUSERSCOUNT()
        {
            cmd = 119;
            subcmd = 1;
        }
    }
}
