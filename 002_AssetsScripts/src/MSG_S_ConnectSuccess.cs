/*
 * Connection-success packet (cmd 1, subcmd 3) holding the server's highest and lowest supported
 * version bytes, two reserved bytes and a check code, read and written in that order.
 */
using UnityEngine;

namespace Assets.Scripts
{
	public class MSG_S_ConnectSuccess : CPacket
	{
        public byte bMaxVer; //服务器支持的最新版本
		public byte bLessVer; //服务器支持的最小版本
		public byte[] Reserve;
		public int i64CheckCode; //校验码


		public override void read(ByteBuf buf)
		{
            bMaxVer = buf.readByte();
            bLessVer = buf.readByte();
            // Two reserved bytes sit between the version bytes and the check code; dropping them
            // would shift the check code by two.
            Reserve = buf.readBytes(2);
			i64CheckCode = buf.readInt();

		}
		public override void write(ByteBuf buf)
		{
            buf.writeByte(bMaxVer);
            buf.writeByte(bLessVer);
            buf.writeBytes(Reserve, 2);
            buf.writeInt(i64CheckCode);
		}

        public MSG_S_ConnectSuccess()
        {
            cmd = 1;
            subcmd = 3;
        }

    }

}
