using System;
using Assets.Scripts;

namespace Assets.Code.NetWork
{
	/// <summary>
	/// Logs each packet that goes out or is dispatched, with its cmd and the time; heartbeats
	/// (out 99, in 30100) are left out as the transport's own log does.
	/// </summary>
	public static class PacketLogger
	{
		public static void OnSend(CPacket packet, DateTime time)
		{
			if (packet.cmd != 99)
				GameDebug.Log(string.Format("[packet] {0:HH:mm:ss.fff} send cmd:{1} {2}", time, packet.cmd, packet.GetType().Name));
		}

		public static void OnReceive(CPacket packet, DateTime time)
		{
			int cmd = packet.head != null ? packet.head.cmd : packet.cmd;
			if (cmd != 30100)
				GameDebug.Log(string.Format("[packet] {0:HH:mm:ss.fff} reach cmd:{1} {2}", time, cmd, packet.GetType().Name));
		}
	}
}
