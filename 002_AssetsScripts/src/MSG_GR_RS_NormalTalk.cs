/*
 * Chat packet whose read and write mirror each other field for field: a color int, a short, three
 * ints, then a string with length 501.
 */
namespace Assets.Scripts
{
	/**
 * 普通聊天包
 */
	public class MSG_GR_RS_NormalTalk : CPacket
	{
		public MSG_GR_RS_NormalTalk()
		{
			cmd=150;//消息主码
			subcmd=4;//消息子码
		}

		//属性:
		public int crColor;
		public short iLength;
		public int dwSendID;
		public int dwTargetID;
		public int nDefaultIndex;
		public string szMessage;
		public override void read(ByteBuf buf)
		{
			crColor=buf.readInt();
			iLength=buf.readShort();
			dwSendID=buf.readInt();
			dwTargetID=buf.readInt();
			nDefaultIndex=buf.readInt();
			szMessage = buf.readString(501);
		}
		public override void write(ByteBuf buf)
		{
			buf.writeInt(crColor);
			buf.writeShort(iLength);
			buf.writeInt(dwSendID);
			buf.writeInt(dwTargetID);
			buf.writeInt(nDefaultIndex);
			// Must use the same length 501 as read, or a written packet would not decode back into
			// the same fields.
			buf.writeString(szMessage,501);
		}
	}
}
