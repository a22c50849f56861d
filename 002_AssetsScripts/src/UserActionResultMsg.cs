/*
 * Decodes seven single bytes, then byte arrays of 14, 14 and 60 entries, four ints and an inline
 * UserBlockData. The three count bytes come before the arrays but do not size them. sUserBlockData
 * is read last, so a change to its layout moves no field that comes before it.
 */
namespace Assets.Scripts
{
	public class UserActionResultMsg : CPacket
	{
		public  byte byActionType;
		public  byte byStation;
		public  byte byBeStation;
		public  byte byCardValue;
		public  byte byHandCardCount;
		public  byte byOutPaiCount;
		public  byte byHidePaiCount;
		public  byte[] byHidePai;
		public  byte[] byArHandPai;
		public  byte[] byOutCardList;
		public  int[] iChangePoint;
		public  UserBlockData sUserBlockData;
		public override void read(ByteBuf buf)
		{
			this.byActionType = buf.readByte();
			this.byStation = buf.readByte();
			this.byBeStation = buf.readByte();
			this.byCardValue = buf.readByte();
			this.byHandCardCount = buf.readByte();
			this.byOutPaiCount = buf.readByte();
			this.byHidePaiCount = buf.readByte();
			this.byHidePai = buf.readBytes(14);
			this.byArHandPai = buf.readBytes(14);
			this.byOutCardList = buf.readBytes(60);
			this.iChangePoint = buf.readInts(4);
			this.sUserBlockData = buf.readObject<UserBlockData>();
		}
	}
}
