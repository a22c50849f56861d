/*
 * Paging header with offset, size, user ID, remaining count, refresh status and record total as
 * six ints in order; write sends nothing, so only read fills it.
 */
using UnityEngine;

namespace Assets.Scripts
{
	public class MSG_Send_hdr : CPacket
	{

		public int uOffset;
		public int uSize;
		public int uUserID;
		public int uleftcnt;
		public int bRefreshSts;
		public int uRecordTotal;


		public override void read(ByteBuf buf)
		{
			uOffset = buf.readInt();
			uSize = buf.readInt();
			uUserID = buf.readInt();
			uleftcnt = buf.readInt();
            bRefreshSts = buf.readInt();
			uRecordTotal = buf.readInt();
		}
		public override void write(ByteBuf buf)
		{
			
		}
		public MSG_Send_hdr()
		{
			// Zero cmd and subcmd: it is read inside another packet, as _club_list_sendpacket
			// does.
			cmd = 0;
			subcmd = 0;
		}
	}
}
