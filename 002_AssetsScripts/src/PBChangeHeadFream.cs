/*
 * Decodes two N-prefixed ints, headindex then freamindex, and sets no cmd.
 */
namespace Assets.Scripts
{
	public class PBChangeHeadFream : CPacket
	{
		public int headindex;
		public int freamindex;
		public override void read(ByteBuf buf)
		{
			this.headindex = buf.NReadInt();
			this.freamindex = buf.NReadInt();
		}
	}
}
