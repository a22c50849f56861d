/*
 * Phone-login request under command 102. write sends version, phone, password, pcMail, clientIp
 * and promotionId in that order, and read takes nothing.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class PBPhoneLogin : CPacket
    {
		public string version;
		public string phone;
		public string password;
		public int pcMail;
		public string clientIp;
		public int promotionId;
		public override void read(ByteBuf buf)
		{
		}
		public override void write(ByteBuf buf)
		{
			buf.NWriteString(version);
			buf.NWriteString(phone);
			buf.NWriteString(password);
			buf.NWriteInt(pcMail);
			buf.NWriteString(clientIp);
			buf.NWriteInt(promotionId);
		}
		public PBPhoneLogin()
        {
            cmd = 102;
        }
	}
}
