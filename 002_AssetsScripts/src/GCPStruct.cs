/*
 * Fixed-size record made of two bytes, a readBytes(4) array and two more bytes. GameFinshMsg and
 * GameStation_Base each read 20 of these in place through readObjectArray.
 */
namespace Assets.Scripts
{
	public class GCPStruct : CPacket
	{
		public  byte byType;
		public  byte iOutpai;
		public  byte[] byData;
		public  byte iStation;
		public  byte iBeStation;
		public override void read(ByteBuf buf)
		{
			this.byType = buf.readByte();
			this.iOutpai = buf.readByte();
			this.byData = buf.readBytes(4);
			this.iStation = buf.readByte();
			this.iBeStation = buf.readByte();
		}
	}
}
