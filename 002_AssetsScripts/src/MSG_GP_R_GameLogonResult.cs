/*
 * Decodes a logon profile in a single pass. It reads account and permission ints, then name and
 * credential strings, 64-bit money and bank values, a long run of profile strings, and finally
 * timing and setting ints. Each read takes the next bytes in order, so inserting, removing or
 * resizing any read shifts every later field. Write emits nothing.
 */
namespace Assets.Scripts
{
	public class MSG_GP_R_GameLogonResult : CPacket
	{
		public int dwUserID;
		public int dwGamePower;
		public int dwMasterPower;
		public int dwMobile;
		public int dwAccID;
		public int dwLastLogonIP;
		public int dwNowLogonIP;
		public int iLogonType;
		public int bLogoID;
		public byte bBoy;
		public string szName;
		public string TML_SN;
		public string szMD5Pass;
		public string nickName;
		public long i64Money;
		public long i64Bank;
		public int iJewels;
		public int iLotteries;
		public int dwFascination;
		public string szSignDescr;
		public string szRealName;
		public string szIDCardNo;
		public string szMobileNo;
		public string szQQNum;
		public string szAdrNation;
		public string szAdrProvince;
		public string szAdrCity;
		public string szZipCode;
		public string szEmail;
		public string szAddress;
		public string szSchooling;
		public string szHomePage;
		public string szTelNo;
		public string szMSNID;
		public string szHeadUrl;
		public int dwTimeIsMoney;
		public int iVipTime;
		public int iDoublePointTime;
		public int iProtectTime;
		public byte bLoginBulletin;
		public int iLockMathine;
		public int iBindMobile;
		public int iAddFriendType;
		public int iCutRoomID;
		
		public override void read(ByteBuf buf)
		{
			dwUserID=buf.readInt();
			dwGamePower=buf.readInt();
			dwMasterPower=buf.readInt();
			dwMobile=buf.readInt();
			dwAccID=buf.readInt();
			dwLastLogonIP=buf.readInt();
			dwNowLogonIP=buf.readInt();
			iLogonType=buf.readInt();
			bLogoID=buf.readInt();
			// bBoy is a single byte between int reads. Changing its width would misalign every
			// string after it.
			bBoy=buf.readByte();
			// The lengths passed to readString must match the sender's layout exactly, for example
			// 61 here and 256 for szHeadUrl.
			szName = buf.readString(61);
			TML_SN = buf.readString(128);
			szMD5Pass = buf.readString(50);
			nickName = buf.readString(32);
			// Both balances use readLong, so they are 64-bit values and must stay long.
			i64Money=buf.readLong();
			i64Bank=buf.readLong();
			iJewels=buf.readInt();
			iLotteries=buf.readInt();
			dwFascination=buf.readInt();
			szSignDescr = buf.readString(128);
			szRealName = buf.readString(20);
			szIDCardNo = buf.readString(36);
			szMobileNo = buf.readString(50);
			szQQNum = buf.readString(20);
			szAdrNation = buf.readString(50);
			szAdrProvince = buf.readString(50);
			szAdrCity = buf.readString(50);
			szZipCode = buf.readString(10);
			szEmail = buf.readString(50);
			szAddress = buf.readString(128);
			szSchooling = buf.readString(20);
			szHomePage = buf.readString(128);
			szTelNo = buf.readString(20);
			szMSNID = buf.readString(50);
			szHeadUrl = buf.readString(256);
			dwTimeIsMoney=buf.readInt();
			iVipTime=buf.readInt();
			iDoublePointTime=buf.readInt();
			iProtectTime=buf.readInt();
			// Another single byte sits between ints here, and the four trailing ints depend on it.
			bLoginBulletin=buf.readByte();
			iLockMathine=buf.readInt();
			iBindMobile=buf.readInt();
			iAddFriendType=buf.readInt();
			iCutRoomID=buf.readInt();

		}
		
		public override void write(ByteBuf buf)
		{
		}

	}
}
