/*
 * Decodes a jewel cost notice as two ints, user ID then cost, in that order. Its write emits
 * nothing.
 */
namespace Assets.Scripts
{
	public class MSG_GR_CostJewels : CPacket
	{
		public MSG_GR_CostJewels(){
			cmd=180;      //消息主码
			subcmd=4;	  //消息子码
		}

		public int iUserID;
		
		public int iCostJewels;
		public override void read(ByteBuf buf)
		{			
			iUserID=buf.readInt();		
			iCostJewels=buf.readInt();
		}
		
		public override void write(ByteBuf buf)
		{
		}

	}
}
