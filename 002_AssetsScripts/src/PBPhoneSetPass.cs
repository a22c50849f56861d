/*
 * Uses command 104 with different shapes in each direction. write sends the password, code and
 * phone strings, while read fills the separate fields code_back, Phone_back and new_pass and
 * leaves the outgoing fields as they were.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class PBPhoneSetPass : CPacket
    {
		public string password;
		public string code;
		public string phone;
		public int code_back;
		public string Phone_back;
		public string new_pass;
		public override void read(ByteBuf buf)
		{
			code_back = buf.NReadInt();
			Phone_back = buf.NReadString();
			new_pass = buf.NReadString();
		}
		public override void write(ByteBuf buf)
		{
			buf.NWriteString(password);
			buf.NWriteString(code);
			buf.NWriteString(phone);
		}
		public PBPhoneSetPass()
        {
			cmd = 104;
		}
	}
}
