/*
 * Server-to-client deal packet read in a fixed order: banker card ints, a PBBJHandcard array, the
 * protect flag, an int and the next pair.
 */
using Assets.Scripts.NetWork;
using Assets.Scripts.NetWork.Common;
using UnityEngine;

namespace Assets.Scripts.Game.BlackJack {
//S->C
public class PBSynDealCard : CPacket {
	public int[] bankCards;
	public PBBJHandcard[] handCards;
	public bool protect;
	public int second;
	public PBPairInt next;
	
	public override void read(ByteBuf buf){
		bankCards = buf.NReadIntS();
		handCards = buf.NReadObjectS<PBBJHandcard>();
		protect = buf.NReadBool();
		second = buf.NReadInt();
		next = buf.NReadObject<PBPairInt>();
	}
}
}
