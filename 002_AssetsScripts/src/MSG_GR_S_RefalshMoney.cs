/*
 * Decodes a user id as an int, followed by a long money value.
 */
namespace Assets.Scripts
{
	public class MSG_GR_S_RefalshMoney : CPacket
	{
		public  int dwUserID;
		public  long i64Money;
		public override void read(ByteBuf buf)
		{
			this.dwUserID = buf.readInt();
			this.i64Money = buf.readLong();
		}
	}
}
