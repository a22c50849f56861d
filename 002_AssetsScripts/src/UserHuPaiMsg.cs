/*
 * Decodes three bytes in order, byActionType, byStation and then bZimo, and sets no cmd.
 */
namespace Assets.Scripts
{
	public class UserHuPaiMsg : CPacket
	{
		public  byte byActionType;
		public  byte byStation;
		public  byte bZimo;
		public override void read(ByteBuf buf)
		{
			this.byActionType = buf.readByte();
			this.byStation = buf.readByte();
			this.bZimo = buf.readByte();
		}
	}
}
