/*
 * Server-to-client split packet read in a fixed order: a PBBJHandcard array, the next pair, an int
 * and a long baoxian value.
 */
using Assets.Scripts.NetWork;
using Assets.Scripts.NetWork.Common;
using UnityEngine;

namespace Assets.Scripts.Game.BlackJack {
//S->C
public class PBSynsplitCard : CPacket {
	public PBBJHandcard[] handcards;
	public PBPairInt next;
	public int second;
	public long baoxian;
	
	public override void read(ByteBuf buf){
		handcards = buf.NReadObjectS<PBBJHandcard>();
		next = buf.NReadObject<PBPairInt>();
		second = buf.NReadInt();
		baoxian = buf.NReadLong();
	}
}
}
