/*
 * Message with an empty body that only carries cmd 34007; read consumes nothing.
 */
using System.Net.Sockets;
using Assets.Scripts.NetWork.Common;

namespace Assets.Scripts.NetWork.DZPk{
	public class PBDZPKQuitGame : CPacket{
		public override void read(ByteBuf buf)
		{
		}
		
		public PBDZPKQuitGame() {
			this.cmd = 34007;
		}
	}
}
