/*
 * Decodes four bytes, then a 14-entry byHandCard array. byHandCardCount is read before the array,
 * but the array length stays fixed at 14.
 */
namespace Assets.Scripts
{
	public class ZhuaPaiMsg : CPacket
	{
		public  byte byDeskStation;
		public  byte byOutCardTime;
		public  byte byZhuaPaiPosition;
		public  byte byHandCardCount;
		public  byte[] byHandCard;
		public override void read(ByteBuf buf)
		{
			this.byDeskStation = buf.readByte();
			this.byOutCardTime = buf.readByte();
			this.byZhuaPaiPosition = buf.readByte();
			this.byHandCardCount = buf.readByte();
			this.byHandCard = buf.readBytes(14);
		}
	}
}
