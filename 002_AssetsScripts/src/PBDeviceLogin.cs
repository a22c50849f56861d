/*
 * Outgoing device-login request under command 101. write sends ten fields in a fixed order, with
 * strings and ints interleaved.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class PBDeviceLogin : CPacket
    {
		public string version;
		public string deviceNo;
		public int platNo;
		public string os;
		public int pcMail;
		public string IDFA;
		public int serverId;
		public int promotionId;
		public int partnerId;
		public string clientIp;
		/// <summary>
		/// Reads no fields of its own and only hands the buffer to the base class read.
		/// </summary>
		public override void read(ByteBuf buf)
		{
			base.read(buf);
		}
		public override void write(ByteBuf buf)
		{
			buf.NWriteString(version);
			buf.NWriteString(deviceNo);
			buf.NWriteInt(platNo);
			buf.NWriteString(os);
			buf.NWriteInt(pcMail);
			buf.NWriteString(IDFA);
			buf.NWriteInt(serverId);
			buf.NWriteInt(promotionId);
			buf.NWriteInt(partnerId);
			buf.NWriteString(clientIp);
		}
		public PBDeviceLogin()
        {
			cmd = 101;
		}

		/// <summary>
		/// The text covers only the first six fields, so serverId, promotionId, partnerId and
		/// clientIp never appear in it.
		/// </summary>
		public override string ToString()
        {
			return string.Format("ver: {0}, deviceNo: {1}, platNo: {2}, os: {3}, pcMail: {4}, IDFA: {5}", version, deviceNo, platNo, os, pcMail, IDFA);
		}
	}
}
