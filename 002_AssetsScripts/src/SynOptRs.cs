/*
 * Sync after an action: a PBTriple for the action, then the current position and round as ints,
 * then an array of PBPairInt options.
 */
using Assets.Scripts.NetWork.Common;
using UnityEngine;

namespace Assets.Scripts
{
    public class SynOptRs : CPacket
    {
		public PBTriple opt;
		public int curOptPos;
		public int curRound;
		public PBPairInt[] canOpt;
		public override void read(ByteBuf buf)
		{
			opt = buf.NReadObject<PBTriple>();
			curOptPos = buf.NReadInt();
			curRound = buf.NReadInt();
			canOpt = buf.NReadObjectS<PBPairInt>();
		}
	}
}
