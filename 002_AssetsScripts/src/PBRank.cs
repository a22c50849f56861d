/*
 * One row of a ranking: nine ints and the nick string are read in a fixed order, then a nested
 * PBPairInt param.
 */
using Assets.Scripts.NetWork.Common;
using UnityEngine;

namespace Assets.Scripts
{
    public class PBRank : CPacket
    {
		public int roleId;
		public string nick;
		public int portrait;
		public int sex;
		public int level;
		public int vip;
		public int topup;
		public int rank;
		public int value;
		public int headFrame;
		public PBPairInt param;
		/// <summary>
		/// The order here is the wire layout: each read moves the buffer forward, so moving one
		/// line misaligns every field after it.
		/// </summary>
		public override void read(ByteBuf buf)
		{
			roleId = buf.NReadInt();
			nick = buf.NReadString();
			portrait = buf.NReadInt();
			sex = buf.NReadInt();
			level = buf.NReadInt();
			vip = buf.NReadInt();
			topup = buf.NReadInt();
			rank = buf.NReadInt();
			value = buf.NReadInt();
			headFrame = buf.NReadInt();
			param = buf.readObject<PBPairInt>();
		}
	}
}
