/*
 * Decodes one PBPairLongInt into readyRole, with no write override and no command id.
 */
using Assets.Scripts.NetWork.Common;
using UnityEngine;

namespace Assets.Scripts
{
    public class PBSynReady : CPacket
    {
		public PBPairLongInt readyRole;
		public override void read(ByteBuf buf)
		{
			readyRole = buf.NReadObject<PBPairLongInt>();
		}
	}
}
