/*
 * Decodes three station bytes, a 14-entry byHandCards array, then four trailing bytes.
 */
namespace Assets.Scripts
{
	public class GameSendCardsMsg : CPacket
	{
		public  byte byDeskStation;
		public  byte byStartStation;
		public  byte byStartPoint;
		public  byte[] byHandCards;
		public  byte byCardCount;
		public  byte byBeginPosition;
		public  byte byEndPosition;
		public  byte byLaiZiPi;
		public override void read(ByteBuf buf)
		{
			this.byDeskStation = buf.readByte();
			this.byStartStation = buf.readByte();
			this.byStartPoint = buf.readByte();
			// byCardCount comes after the array rather than before it, so the array is always read
			// at its full length of 14, whatever count arrives.
			this.byHandCards = buf.readBytes(14);
			this.byCardCount = buf.readByte();
			this.byBeginPosition = buf.readByte();
			this.byEndPosition = buf.readByte();
			this.byLaiZiPi = buf.readByte();
		}
	}
}
