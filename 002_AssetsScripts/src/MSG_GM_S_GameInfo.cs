/*
 * Decodes four consecutive bytes. The last goes into Reserve, which must stay in the sequence so
 * that exactly four bytes are consumed.
 */
namespace Assets.Scripts
{
	public class MSG_GM_S_GameInfo : CPacket
	{
		public  byte bGameStation;
		public  byte bWatchOther;
		public  byte bWaitTime;
		public  byte Reserve;
		public override void read(ByteBuf buf)
		{
			this.bGameStation = buf.readByte();
			this.bWatchOther = buf.readByte();
			this.bWaitTime = buf.readByte();
			this.Reserve = buf.readByte();
		}
	}
}
