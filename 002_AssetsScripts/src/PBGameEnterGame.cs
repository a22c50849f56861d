/*
 * Request that carries a game type and a room type as two ints under command 100. read and write
 * use the same order, so both directions share one layout.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class PBGameEnterGame : CPacket
    {
		public int game_type;
		public int room_type;
		public override void read(ByteBuf buf)
		{
			game_type = buf.NReadInt();
			room_type = buf.NReadInt();
		}
		public override void write(ByteBuf buf)
		{
			buf.NWriteInt(game_type);
			buf.NWriteInt(room_type);
		}
		public PBGameEnterGame()
        {
			cmd = 100;
		}
	}
}
