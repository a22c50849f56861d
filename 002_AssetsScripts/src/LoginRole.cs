/*
 * Decodes a role profile using only the N-prefixed readers, reading ints, strings and longs in a
 * fixed order that ends at phoneNo.
 */
namespace Assets.Scripts
{
	public class LoginRole : CPacket
	{
		public long roleId;
		public string nick;
		public int portrait;
		public int sex;
		public int level;
		public string city;
		public int vip;
		public int topup;
		public long gold;
		public long bank;
		public int channel;
		public int white;
		public string ip;
		public int headFrame;
		public string phoneNo;
		public int renameCount;
		public long proft;
		public override void read(ByteBuf buf)
		{
			// roleId is declared long but is filled from NReadInt, so it only ever receives values
			// in int range.
			this.roleId = buf.NReadInt();
			this.nick = buf.NReadString();
			this.portrait = buf.NReadInt();
			this.sex = buf.NReadInt();
			this.level = buf.NReadInt();
			this.city = buf.NReadString();
			this.vip = buf.NReadInt();
			this.topup = buf.NReadInt();
			this.gold = buf.NReadLong();
			this.bank = buf.NReadLong();
			this.channel = buf.NReadInt();
			this.white = buf.NReadInt();
			this.ip = buf.NReadString();
			this.headFrame = buf.NReadInt();
			this.phoneNo = buf.NReadString();
		}
		public override void write(ByteBuf buf)
		{
		}
	}
}
