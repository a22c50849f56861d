/*
 * Decodes the login-success reply into ten fields, five ints and five strings, read in the order
 * below. Each read moves the buffer forward, so reordering one line shifts every field after it.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class PBLoginSucc : CPacket
    {
		public int roleId;
		public string version;
		public string access_token;
		public string ip;
		public int port;
		public string info;
		public int stat;
		public int renameCount;
		public int tt;
		public string backHotUpdate;
		public override void read(ByteBuf buf)
		{
			roleId = buf.NReadInt();
			version = buf.NReadString();
			access_token = buf.NReadString();
			ip = buf.NReadString();
			port = buf.NReadInt();
			info = buf.NReadString();
			stat = buf.NReadInt();
			renameCount = buf.NReadInt();
			tt = buf.NReadInt();
			backHotUpdate = buf.NReadString();
		}
		/// <summary>
		/// Writes no fields.
		/// </summary>
		public override void write(ByteBuf buf)
		{
		}
	}
}
