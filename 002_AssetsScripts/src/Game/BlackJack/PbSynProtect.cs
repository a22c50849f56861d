/*
 * Server-to-client packet read in a fixed order: a long-int pair, a coin long, the allOperate
 * flag, an int, the next pair and a nextCoin long.
 */
using Assets.Scripts.NetWork;
using Assets.Scripts.NetWork.Common;
using UnityEngine;

namespace Assets.Scripts.Game.BlackJack {
//S->C
public class PbSynProtect : CPacket {
	public PBPairLongInt roleInfo;
	public long coin;
	public bool allOperate;
	public int second;
	public PBPairInt next;
	public long nextCoin;
	
	public override void read(ByteBuf buf){
		roleInfo = buf.NReadObject<PBPairLongInt>();
		coin = buf.NReadLong();
		allOperate = buf.NReadBool();
		second = buf.NReadInt();
		next = buf.NReadObject<PBPairInt>();
		nextCoin = buf.NReadLong();
	}
}
}
