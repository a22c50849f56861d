/*
 * Server-to-client packet read in a fixed order: a long-int pair, the next int pair, an int and a
 * long coin value.
 */
using Assets.Scripts.NetWork;
using Assets.Scripts.NetWork.Common;
using UnityEngine;

namespace Assets.Scripts.Game.BlackJack {
//S->C
public class PBSynStopCard : CPacket {
	public PBPairLongInt roleInfo;
	public PBPairInt next;
	public int second;
	public long nextCoin;
	
	public override void read(ByteBuf buf){
		roleInfo = buf.NReadObject<PBPairLongInt>();
		next = buf.NReadObject<PBPairInt>();
		second = buf.NReadInt();
		nextCoin = buf.NReadLong();
	}
}
}
