/*
 * Pushed notice with command 30005, decoded as an int raceId followed by a string array of
 * parameters.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class PBSynNotice : CPacket
    {
		public int raceId;
		public string[] param;
		public override void read(ByteBuf buf)
		{
			raceId = buf.NReadInt();
			param = buf.NReadStringS();
		}
        public PBSynNotice()
        {
			cmd = 30005;
		}
	}
}
