/*
 * System message entry made of three fixed-width strings, sender, time and body, of 21, 24 and 64
 * units, read and written in that order; cmd and subcmd stay zero.
 */
using UnityEngine;

namespace Assets.Scripts
{
	public class SysMsgItem : CPacket
	{
		public string SendName;//发件人
		public string TimeStr;//时间
		public string SendBuf;

		public override void read(ByteBuf buf)
		{
            SendName = buf.readString(21);
            TimeStr = buf.readString(24);
            SendBuf = buf.readString(64);
		}
		public override void write(ByteBuf buf)
		{
			buf.writeString(SendName, 21);
			buf.writeString(TimeStr, 24);
			buf.writeString(SendBuf, 64);
		}
		public SysMsgItem()
		{
			cmd = 0;
			subcmd = 0;
		}
	}
}
