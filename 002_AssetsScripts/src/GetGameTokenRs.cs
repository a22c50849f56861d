/*
 * Decodes a reply with the N-prefixed readers: result, token and ip, then four ints for gateId,
 * gameId, roomType and roomId, in that order.
 */
namespace Assets.Scripts
{
	public class GetGameTokenRs : CPacket
	{
		public  int result;
		public  string token;
		public  string ip;
		public  int port;
		public  int gateId;
		public  int gameId;
		public  int roomType;
		public  int roomId;
		public override void read(ByteBuf buf)
		{
			this.result = buf.NReadInt();
			this.token = buf.NReadString();
			this.ip = buf.NReadString();
			this.gateId = buf.NReadInt();
			this.gameId = buf.NReadInt();
			this.roomType = buf.NReadInt();
			this.roomId = buf.NReadInt();
		}
		/// <summary>
		/// write adds nothing beyond base.write.
		/// </summary>
		public override void write(ByteBuf buf)
		{
			base.write(buf);
		}
	}
}
