/*
 * Decodes one plain readInt into RemainCount and sets no cmd.
 */
namespace Assets.Scripts
{
	public class UpdateRemainCount : CPacket
	{
		public  int RemainCount;
		public override void read(ByteBuf buf)
		{
			this.RemainCount = buf.readInt();
		}
	}
}
