/*
 * Decodes a text message: three single-byte flags, then a string read with length 1000. Its write
 * emits nothing.
 */
namespace Assets.Scripts
{
	/**
	 * 房间消息包: 房间->大厅,0204
	 */
	public class MSG_GA_S_Message : CPacket
	{
		
		public MSG_GA_S_Message()
		{
			cmd=106;
			subcmd=1;
		}
		
		//属性:
		public byte bFontSize;
		public byte bCloseFace;
		public byte bShowStation;
		public string szMessage;
		public override void read(ByteBuf buf)
		{
			bFontSize=buf.readByte();
			bCloseFace=buf.readByte();
			bShowStation=buf.readByte();
			szMessage = buf.readString(1000);
		}
		
		public override void write(ByteBuf buf)
		{
		}

	}
}
