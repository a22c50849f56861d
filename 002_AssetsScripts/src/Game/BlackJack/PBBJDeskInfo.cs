/*
 * Reads one desk entry from a ByteBuf: a nested pair, a long, an array of PBBJHandcard packets,
 * then two longs, and this read order must match the server's write order.
 */
using Assets.Scripts.NetWork;
using Assets.Scripts.NetWork.Common;
using UnityEngine;

namespace Assets.Scripts.Game.BlackJack {
public class PBBJDeskInfo : CPacket {
	public PBPairLongInt roleInfo;
	public long boxian;
	public PBBJHandcard[] handCards;
	public long lastchip;
	public long totalChip;
	
	public override void read(ByteBuf buf){
		roleInfo = buf.NReadObject<PBPairLongInt>();
		boxian = buf.NReadLong();
		handCards = buf.NReadObjectS<PBBJHandcard>();
		lastchip = buf.NReadLong();
		totalChip = buf.NReadLong();
	}
}
}
