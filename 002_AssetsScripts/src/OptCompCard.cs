/*
 * Reads a PBListLongInt object and then an int mainPos from the buffer, and defines no write or
 * command id.
 */
using Assets.Scripts.NetWork.Common;
using UnityEngine;

namespace Assets.Scripts
{
    public class OptCompCard : CPacket
    {
		public PBListLongInt compInfo;
		public int mainPos;
		public override void read(ByteBuf buf)
		{
			compInfo = buf.NReadObject<PBListLongInt>();
			mainPos = buf.NReadInt();
		}
	}
}
