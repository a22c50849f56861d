/*
 * Logs each sent and received packet with the local time, and dispatches received packets through
 * the event manager keyed by the packet's runtime class name.
 */
using System;
using Assets.Code.NetWork;
using Assets.Scripts;
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Core.UI;

public class PacketListener : IPacketListener
{
    public void didSend(CPacket packet)
    {
        PacketLogger.OnSend(packet, DateTime.Now);
    }

    public void didReach(CPacket packet)
    {
        string cmd = packet.GetType().Name;
        PacketLogger.OnReceive(packet, DateTime.Now);
        AlwaySingle<EventManager>.Instance.simpleDispatch(cmd, packet);
    }

}
