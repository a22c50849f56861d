namespace Assets.Scripts
{
	//俱乐部审批回复消息
	public class _task_list_response_request : CPacket
	{
//俱乐部成员改变通告
		public const byte CLUB_APPLY_ADD = 1;
//消息类型 CLUB_APPLY_ADD
		public const byte CLUB_APPLY_EXIT = 2;
//消息类型 CLUB_APPLY_EXIT
		public const byte CLUB_APPLY_REMOVE = 7;
//消息类型 CLUB_APPLY_REMOVE
		public const byte CLUB_SET_ADMINITRATOR = 8;
//消息类型 CLUB_SET_ADMINITRATOR
		public const byte CLUB_CANCEL_ADMINITRAROT = 9;//消息类型 CLUB_CANCEL_ADMINITRAROT
		/// <summary>
		/// Written first as an int, then user ID, type and status, so the field order must match
		/// the server layout.
		/// </summary>
		public int dwClubID;//俱乐部ID
		public int dwUserID;//用户ID
		public byte cbType;//操作类型
		/// <summary>
		/// Sent as a single byte; 0 means agree and 1 means disagree, per the field comment.
		/// </summary>
		public byte cbStatus;//状态：0 同意，1  不同意

		public _task_list_response_request()
		{
			// Club command 170, sub-command 21; the type codes above travel in cbType.
			cmd = 170;
			subcmd = 21;
		}

		public override void read(ByteBuf buf)
		{
		}

		public override void write(ByteBuf buf)
		{
			buf.writeInt(dwClubID);
			buf.writeInt(dwUserID);
			buf.writeByte(cbType);
			buf.writeByte(cbStatus);
		}
	}
}
