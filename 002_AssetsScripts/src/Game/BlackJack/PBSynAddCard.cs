/*
 * Server-to-client packet read in a fixed order: a state int, one PBBJHandcard, the next pair, an
 * int and a long coin value.
 */
using Assets.Scripts.NetWork;
using Assets.Scripts.NetWork.Common;
using UnityEngine;

namespace Assets.Scripts.Game.BlackJack {
//S->C
public class PBSynAddCard : CPacket {
	public int state;
	public PBBJHandcard handcard;
	public PBPairInt next;
	public int second;
	public long nextCoin;
	
	public override void read(ByteBuf buf){
		state = buf.NReadInt();
		handcard = buf.NReadObject<PBBJHandcard>();
		next = buf.NReadObject<PBPairInt>();
		second = buf.NReadInt();
		nextCoin = buf.NReadLong();
	}
}
}
