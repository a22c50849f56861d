/*
 * Decodes three consecutive bytes, and the read order is the wire order, so reordering the calls
 * breaks decoding.
 */
namespace Assets.Scripts
{
	public class GameBeginOutMsg : CPacket
	{
		public  byte byDeskStation;
		public  byte byCurrOutStation;
		public  byte byOutTime;
		public override void read(ByteBuf buf)
		{
			this.byDeskStation = buf.readByte();
			this.byCurrOutStation = buf.readByte();
			this.byOutTime = buf.readByte();
		}
	}
}
