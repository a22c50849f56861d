/*
 * Decodes the table snapshot sent on entering. It reads three arrays first (players, hand cards
 * and per-seat status), then seven int table values, an int array of chip values and the PBPairInt
 * options.
 */
using Assets.Scripts.NetWork.SDModel;
using Assets.Scripts.NetWork.Common;
using UnityEngine;

namespace Assets.Scripts
{
    public class PBZJHEnterGameRs : CPacket
    {
		public PlayerBase[] role;
		public PBHandCard[] handCards;
		public ZjhPosStatus[] dataInfo;
		public int deskState;
		public int deskTime;
		public int singleChip;
		public int totalChip;
		public int round;
		public int bankerPos;
		public int curOptPos;
		public int[] chipValue;
		public PBPairInt[] canOpt;
		/// <summary>
		/// The arrays come before the scalars. Each ZjhPosStatus entry is parsed by that class's
		/// own read.
		/// </summary>
		public override void read(ByteBuf buf)
		{
			role = buf.NReadObjectS<PlayerBase>();
			handCards = buf.NReadObjectS<PBHandCard>();
			dataInfo = buf.NReadObjectS<ZjhPosStatus>();
			deskState = buf.NReadInt();
			deskTime = buf.NReadInt();
			singleChip = buf.NReadInt();
			totalChip = buf.NReadInt();
			round = buf.NReadInt();
			bankerPos = buf.NReadInt();
			curOptPos = buf.NReadInt();
			chipValue = buf.NReadIntS();
			canOpt = buf.NReadObjectS<PBPairInt>();
		}
	}
}
