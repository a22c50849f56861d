/*
 * Outgoing packet that writes two ints, user ID then dwPiand. It defines no read.
 */
namespace Assets.Scripts
{
	/**
	 * 钻石积分
	 */
	public class MSG_GR_R_DPnum : CPacket
	{
		public MSG_GR_R_DPnum()
		{
			cmd=103;      //消息主码
			subcmd=207;	  //消息子码
		}
		
		//属性:
		public int dwUSerID;
		public int dwPiand;
		
		public override void write(ByteBuf buf)
		{
			buf.writeInt(dwUSerID);
			buf.writeInt(dwPiand);
		}

	}
}
