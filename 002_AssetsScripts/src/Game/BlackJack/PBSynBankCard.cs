/*
 * Server-to-client packet carrying a single int, bankercards, read from the buffer.
 */
using Assets.Scripts.NetWork;
using UnityEngine;

namespace Assets.Scripts.Game.BlackJack {
//S->C
public class PBSynBankCard : CPacket {
	public int bankercards;
	
	public override void read(ByteBuf buf){
		bankercards = buf.NReadInt();
	}
}
}
