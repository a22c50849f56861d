/*
 * Bank information packet, cmd 121 subcmd 24: user ID, bank and wallet amounts, a 50-unit
 * second-password string and a version int, in the same order for read and write.
 */
using UnityEngine;

namespace Assets.Scripts
{
	public class TMSG_GP_BankInfo : CPacket
	{
		public int dwUserID;
		public long i64Bank;
		public long i64Wallet;
		public string szTwoPassword;
		public int nVer;

		public override void read(ByteBuf buf)
		{
			dwUserID = buf.readInt();
			// Bank and wallet use readLong, unlike the int fields around them.
			i64Bank = buf.readLong();
			i64Wallet = buf.readLong();
			szTwoPassword = buf.readString(50);
			nVer = buf.readInt();
		}
		public override void write(ByteBuf buf)
		{
			buf.writeInt(dwUserID);
			buf.writeLong(i64Bank);
			buf.writeLong(i64Wallet);
			buf.writeString(szTwoPassword, 50);
			buf.writeInt(nVer);
		}
		public TMSG_GP_BankInfo()
		{
			cmd = 121;
			subcmd = 24;
		}
	}
}
