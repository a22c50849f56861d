/*
 * Decodes three header bytes, fixed 14-entry hand and hidden arrays, two count bytes, a 60-entry
 * out list and a 21-entry byCanHuPai array.
 */
namespace Assets.Scripts
{
	public class OutCardResultMsg : CPacket
	{
		public  byte byDeskStation;
		public  byte byOutCardValue;
		public  byte byHandCardCount;
		public  byte[] byHandCard;
		public  byte[] byHidePai;
		public  byte byHidePaiCount;
		public  byte byOutCardListCount;
		public  byte[] byOutCardList;
		public  byte[] byCanHuPai;
		public override void read(ByteBuf buf)
		{
			this.byDeskStation = buf.readByte();
			this.byOutCardValue = buf.readByte();
			this.byHandCardCount = buf.readByte();
			this.byHandCard = buf.readBytes(14);
			this.byHidePai = buf.readBytes(14);
			// These count bytes come after the arrays they relate to, so the arrays are always
			// read at full width regardless of the counts.
			this.byHidePaiCount = buf.readByte();
			this.byOutCardListCount = buf.readByte();
			this.byOutCardList = buf.readBytes(60);
			this.byCanHuPai = buf.readBytes(21);
		}
	}
}
