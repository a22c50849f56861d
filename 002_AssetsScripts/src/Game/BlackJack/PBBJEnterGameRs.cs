/*
 * Server-to-client packet read in a fixed order: player records, an int state, PBBJDeskInfo
 * entries that each read their own hand cards, a pair, an int array and a final int.
 */
using Assets.Scripts.NetWork;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.SDModel;
using UnityEngine;

namespace Assets.Scripts.Game.BlackJack {
//S->C
public class PBBJEnterGameRs : CPacket {
	public PlayerBase[] role;
	public int deskState;
	public PBBJDeskInfo[] infos;
	public PBPairInt current;
	public int[] bankCards;
	public int second;
	
	public override void read(ByteBuf buf){
		role = buf.NReadObjectS<PlayerBase>();
		deskState = buf.NReadInt();
		infos = buf.NReadObjectS<PBBJDeskInfo>();
		current = buf.NReadObject<PBPairInt>();
		bankCards = buf.NReadIntS();
		second = buf.NReadInt();
	}
}
}
