/*
 * One room entry. read takes eight ints and the ip string in the order shown, with port and
 * topNote read after ip. write sends nothing and no command id is set.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class Room : CPacket
    {
		public int roomType;
		public int goldMin;
		public int goldMax;
		public int bottomNote;
		public int status;
		public int recharge;
		public string ip;
		public int port;
		public int topNote;
		public override void read(ByteBuf buf)
		{
			roomType = buf.NReadInt();
			goldMin = buf.NReadInt();
			goldMax = buf.NReadInt();
			bottomNote = buf.NReadInt();
			status = buf.NReadInt();
			recharge = buf.NReadInt();
			ip = buf.NReadString();
			port = buf.NReadInt();
			topNote = buf.NReadInt();
		}
		public override void write(ByteBuf buf)
		{
		}
	}
}
