/*
 * Decodes the enter-game reply: an int code and an error string, then the game and room types as
 * ints. No command id is set here.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class PBGameEnterGameRs : CPacket
    {
		public int code;
		public string error;
		public int game_type;
		public int room_type;
		public override void read(ByteBuf buf)
		{
			code = buf.NReadInt();
			error = buf.NReadString();
			game_type = buf.NReadInt();
			room_type = buf.NReadInt();
		}
	}
}
