/*
 * Packet type whose read and write both do nothing.
 */
namespace Assets.Scripts
{
	/**
	 * 游戏开始,服务器->客户端响应
	 */
	public class Game_Begin : CPacket
	{
		
		
		public override void read(ByteBuf buf)
		{
		}
		public override void write(ByteBuf buf)
		{
		}
	}
}
