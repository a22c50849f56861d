using System;
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.Manager;
using Assets.Scripts.NetWork;

namespace Assets.Code.NetWork
{
	/// <summary>
	/// One link to the game server. The transport (Tcp, or WsTcp when AppConfig.IsCdn == 1) calls
	/// back on its socket thread; the connect/disconnect callbacks and the decoded packets are handed
	/// to the main thread by update(), which the owner calls every frame.
	/// </summary>
	public class Net : ITNetEventListener
	{
		public int _tag;
		private ITcp tcp;
		private SocketType socketType;
		private Action connectedCallback;
		private Action<List<string>> disconnectedCallback;
		private IPacketListener packetListener = new PacketListener();

		private object eventLock = new object();
		private bool connectedReached;
		/// <summary>
		/// Set on the main thread once the connect callback has run: Tcp creates its packet queues
		/// before it connects, so packets are read only from then on.
		/// </summary>
		private bool up;
		private List<string> errors = new List<string>();
		/// <summary>
		/// Set once the disconnect callback has run; later errors of the same link are dropped.
		/// </summary>
		private bool lost;

		public Net(int tag)
		{
			_tag = tag;
		}

		public bool isConnected { get { return tcp != null && tcp.connected; } }

		public void startNetwork(string ip, int port, Action onConnected, Action<List<string>> onDisconnected, SocketType tag)
		{
			dispose();
			connectedCallback = onConnected;
			disconnectedCallback = onDisconnected;
			socketType = tag;
			lock (eventLock)
			{
				connectedReached = false;
				errors.Clear();
				lost = false;
			}
			up = false;
			tcp = AppConfig.IsCdn == 1 ? new WsTcp() : new Tcp();
			tcp.init(ip, port, this);
		}

		public void send(CPacket packet, bool bEncrypt)
		{
			if (tcp == null)
				return;
			tcp.write(packet, bEncrypt);
			packetListener.didSend(packet);
		}

		public void update()
		{
			ITcp link = tcp;
			if (link == null)
				return;
			bool connectedNow;
			List<string> errorMsgs = null;
			lock (eventLock)
			{
				connectedNow = connectedReached;
				connectedReached = false;
				if (errors.Count > 0 && !lost)
				{
					errorMsgs = new List<string>(errors);
					lost = true;
				}
				errors.Clear();
			}
			if (connectedNow)
			{
				up = true;
				if (connectedCallback != null)
					connectedCallback();
			}

			if (up)
			{
				FastArray<CPacket> packets = link.getPackets();
				// A handler may dispose or restart this link; its remaining packets are then dropped.
				for (int i = 0; i < packets.length && tcp == link; i++)
					packetListener.didReach(packets.get(i));
			}

			if (errorMsgs != null && tcp == link && disconnectedCallback != null)
				disconnectedCallback(errorMsgs);
		}

		public void dispose()
		{
			if (tcp != null)
			{
				ITcp link = tcp;
				tcp = null;
				link.dispose();
			}
			lock (eventLock)
			{
				connectedReached = false;
				errors.Clear();
			}
		}

		#region ITNetEventListener (socket thread)
		public void onConnected()
		{
			lock (eventLock)
				connectedReached = true;
		}

		public void getError(string errorMsg)
		{
			lock (eventLock)
				errors.Add(errorMsg);
		}

		public CPacket getPacket(NetMessageHead head, ByteBuf buf)
		{
			CPacket p = ServerPackets.get(head, buf, socketType);
			p.socketTag = _tag;
			return p;
		}
		#endregion
	}
}
