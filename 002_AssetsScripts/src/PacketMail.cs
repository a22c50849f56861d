/*
 * Mail-list reply under command 30905. PacketMailList reads an array of PacketMail entries, and
 * each entry decodes its own fields.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class PacketMailList : CPacket
    {
		public PacketMail[] MailList;
		public override void read(ByteBuf buf)
        {
			MailList = buf.NReadObjectS<PacketMail>();
		}
		public override void write(ByteBuf buf)
        {

		}
        public PacketMailList()
        {
			cmd = 30905;
        }
	}

    /// <summary>
    /// A single mail entry with no write override. It reads five ints and three strings in the
    /// interleaved order below, and CreateTime is kept as the raw int.
    /// </summary>
    public class PacketMail : CPacket
    {
		public int Id;
		public int RoleId;
		public int State;
		public int CreateTime;
		public string SendName;
		public int MailId;
		public string TextString;
		public string Award;
		public override void read(ByteBuf buf)
		{
			Id = buf.NReadInt();
			RoleId = buf.NReadInt();
			State = buf.NReadInt();
			CreateTime = buf.NReadInt();
			SendName = buf.NReadString();
			MailId = buf.NReadInt();
			TextString = buf.NReadString();
			Award = buf.NReadString();

		}

	}

}
