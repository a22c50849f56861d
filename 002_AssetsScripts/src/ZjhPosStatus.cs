/*
 * Per-seat state used in the entered-table snapshot. It reads three ints and six bools, then
 * isGenDaoDi, which is read as an int despite its prefix.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class ZjhPosStatus : CPacket
    {
		public int pos;
		public int roldId;
		public int bet;
		public bool isReady;
		public bool isOpen;
		public bool isGiveUp;
		public bool isBetAll;
		public bool isLose;
		public bool isWatch;
		public int isGenDaoDi;
		public override void read(ByteBuf buf)
		{
			pos = buf.NReadInt();
			roldId = buf.NReadInt();
			bet = buf.NReadInt();
			isReady = buf.NReadBool();
			isOpen = buf.NReadBool();
			isGiveUp = buf.NReadBool();
			isBetAll = buf.NReadBool();
			isLose = buf.NReadBool();
			isWatch = buf.NReadBool();
			isGenDaoDi = buf.NReadInt();
		}
	}
}
