/*
 * Reads one hand from a ByteBuf in a fixed order: position and sort ints, the handCards int array,
 * the chip, two flags, a result int and a base chip long, and several BlackJack packets embed it.
 */
using Assets.Scripts.NetWork;
using UnityEngine;

namespace Assets.Scripts.Game.BlackJack {
public class PBBJHandcard : CPacket {
	public int pos;
	public int sort;
	public int[] handCards;
	public long chip;
	public bool boom;
	public bool split;
	public int result;
	public long baseChip;
	
	public override void read(ByteBuf buf){
		pos = buf.NReadInt();
		sort = buf.NReadInt();
		handCards = buf.NReadIntS();
		chip = buf.NReadInt();
		boom = buf.NReadBool();
		split = buf.NReadBool();
		result = buf.NReadInt();
		baseChip = buf.NReadLong();
	}
}
}
