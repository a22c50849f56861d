/*
 * Decodes desk state as five fixed-count arrays of 100 entries, read back to back. The counts must
 * match what the sender writes.
 */
namespace Assets.Scripts
{
	/**
 * 桌子信息,服务器->客户端,00,02
 */
	public class MSG_GR_DeskStation : CPacket
	{
		//属性:
		public bool[] bIsBuy;
		public byte[] bDeskStation;
		public byte[] bDeskLock;
		public int[] iBasePoint;
		public byte[] bVirtualDesk;

		public override void read(ByteBuf buf)
		{			
			bIsBuy=buf.readBooleanS(100);
			bDeskStation=buf.readBytes(100);
			bDeskLock=buf.readBytes(100);
			iBasePoint=buf.readInts(100);
			bVirtualDesk=buf.readBytes(100);
		}
		
		public override void write(ByteBuf buf)
		{
		}
	}
}
