/*
 * Server-to-client result packet: banker card ints, an array of PBBJHandcard hands,
 * PBTripleIntLong entries and a final int, read in the order the server writes them.
 */
using Assets.Scripts.NetWork;
using Assets.Scripts.NetWork.Common;
using UnityEngine;

namespace Assets.Scripts.Game.BlackJack {
//S->C
public class PBBJSynResult : CPacket {
	public int[] bankercards;
	public PBBJHandcard[] playercards;
	public PBTripleIntLong[] result;
	public int second;
	
	public override void read(ByteBuf buf){
		bankercards = buf.NReadIntS();
		playercards = buf.NReadObjectS<PBBJHandcard>();
		result = buf.NReadObjectS<PBTripleIntLong>();
		second = buf.NReadInt();
	}
}
}
