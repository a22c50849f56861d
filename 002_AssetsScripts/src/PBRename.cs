/*
 * Rename exchange under command 106. write sends only newName, and read fills an int code and an
 * error string from the reply.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class PBRename : CPacket
    {
		public int code;
		public string ErrorCoede;
		public string newName;
		public override void read(ByteBuf buf)
		{
			code = buf.NReadInt();
			ErrorCoede = buf.NReadString();
		}
		public override void write(ByteBuf buf)
		{
			buf.NWriteString(newName);
		}
		public PBRename()
        {
			this.cmd = 106;
		}
	}
}
