/*
 * Client IP packet for cmd 173, subcmd 2: the request sends only the user ID, and the reply also
 * carries szAccessIP in a 32-unit string field.
 */
using UnityEngine;

namespace Assets.Scripts
{
	public class SendClientIpToServerPacket : CPacket
	{
		public int userID;
		public  string szAccessIP;//count 32

		public override void read(ByteBuf buf)
		{
			userID = buf.readInt();
			szAccessIP = buf.readString(32);

		}
		public override void write(ByteBuf buf)
		{
			buf.writeInt(userID);
		}

		public SendClientIpToServerPacket()
		{
			cmd = 173;
			subcmd = 2;
		}
	}
}
