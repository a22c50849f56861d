/*
 * Request and reply share this class under cmd 103. write emits phone, code and password through
 * NWriteString, while read fills only errorcode and errorString.
 */
namespace Assets.Scripts
{
	public class PBBindPhone : CPacket
	{
		public string phone;
		public string code;
		public string password;
		public int errorcode;
		public string errorString;
		public PBBindPhone()
		{
			this.cmd = 103;
		}
		public override void read(ByteBuf buf)
		{
			this.errorcode = buf.NReadInt();
			this.errorString = buf.NReadString();
		}
		public override void write(ByteBuf buf)
		{
			buf.NWriteString(this.phone);
			buf.NWriteString(this.code);
			buf.NWriteString(this.password);
		}
	}
}
