/*
 * Server-to-client packet giving a position int and a long value, read in that order.
 */
using Assets.Scripts.NetWork;
using UnityEngine;

namespace Assets.Scripts.Game.BlackJack {
//S->C
public class PBSynChipInfo : CPacket {
	public int pos;
	public long value;
	
	public override void read(ByteBuf buf){
		pos = buf.NReadInt();
		value = buf.NReadLong();
	}
}
}
