/*
 * Decodes iBlockCount and then arrays with five slots. The count never limits the reads, which
 * always take five ints, five bytes and a readBytess(5, 4) table.
 */
namespace Assets.Scripts
{
	public class UserBlockData : CPacket
	{
		public  int iBlockCount;
		public  int[] TypeCPGtype;
		public  byte[] byBeUser;
		public  byte[][] byBlockData;
		public override void read(ByteBuf buf)
		{
			this.iBlockCount = buf.readInt();
			this.TypeCPGtype = buf.readInts(5);
			this.byBeUser = buf.readBytes(5);
			this.byBlockData = buf.readBytess(5, 4);
		}
	}
}
