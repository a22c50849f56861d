/*
 * Decodes a room logon reply. It reads five ints, a nested UserInfoStruct and a RECEIVEMONEY, then
 * counters, 64-bit chip and time values, two flag bytes, and a nested MSG_GR_GRM_UpData. Nested
 * objects are read inline at their position, so their layouts are part of this packet's layout.
 */
namespace Assets.Scripts
{
	/**
 * 游戏登陆结果,服务器->客户端00,05
 */
	public class MSG_GR_R_LogonResult : CPacket
	{
		public MSG_GR_R_LogonResult(){
			cmd=100;      //消息主码
			subcmd=2;	  //消息子码
		}

		//属性:
		public int dwGamePower;
		public int dwMasterPower;
		public int dwRoomRule;
		public int uLessPoint;
		public int uMaxPoint;
		public UserInfoStruct pUserInfoStruct;
		public RECEIVEMONEY strRecMoney;
		public int nVirtualUser;
		public int nPresentCoinNum;
		public int iContestID;
		public int iLowCount;
		public long i64Chip;
		public long i64TimeStart;
		public long i64TimeEnd;
		public long i64LowChip;
		public int iTimeout;
		public int iBasePoint;

		public byte bGRMUser;
		public byte bGRMRoom;
		public MSG_GR_GRM_UpData GRM_Updata;

		public override void read(ByteBuf buf)
		{
			dwGamePower=buf.readInt();
			dwMasterPower=buf.readInt();
			dwRoomRule=buf.readInt();
			uLessPoint=buf.readInt();
			uMaxPoint=buf.readInt();
			pUserInfoStruct=buf.readObject<UserInfoStruct>();
			strRecMoney=buf.readObject<RECEIVEMONEY>();
			nVirtualUser=buf.readInt();
			nPresentCoinNum=buf.readInt();
			iContestID=buf.readInt();
			iLowCount=buf.readInt();
			i64Chip=buf.readLong();
			i64TimeStart=buf.readLong();
			i64TimeEnd=buf.readLong();
			i64LowChip=buf.readLong();
			iTimeout=buf.readInt();
			iBasePoint=buf.readInt();
			bGRMUser=buf.readByte();
			bGRMRoom=buf.readByte();
			// GRM_Updata is decoded last from the same buffer, so any change to that class's
			// fields changes this packet's size.
			GRM_Updata=buf.readObject<MSG_GR_GRM_UpData>();
		}

		public override void write(ByteBuf buf)
		{
		}

	}
}
