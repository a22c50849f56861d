/*
 * Club application entry, cmd 170 subcmd 21, with club, user, type and status; read also takes a
 * 32-unit userName that write does not send.
 */
using UnityEngine;

namespace Assets.Scripts
{
	//审核申请列表
	public class _task_list_response : CPacket
	{
		
		public int dwClubID;
		public int dwUserID;
		public byte cbType; //0 申请加入别人的俱乐部, 1 申请退出, 2 申请创建
		public byte cbStatus; //0 申请中, 1 已批准, 其他 已拒绝
		public string userName;
		public override void write(ByteBuf buf)
		{
			buf.writeInt(dwClubID);
			buf.writeInt(dwUserID);
			buf.writeByte(cbType);
			buf.writeByte(cbStatus);
		}
		public override void read(ByteBuf buf)
		{
			dwClubID = buf.readInt();
			dwUserID = buf.readInt();
			cbType = buf.readByte();
			cbStatus = buf.readByte();
			userName = buf.readString(32);
		}
		public _task_list_response()
		{
			cmd = 170;
			subcmd = 21;
		}

		/// <summary>
		/// Overloads ^ as a key comparison: true when club ID, user ID and type all match, ignoring
		/// cbStatus and userName; a null on either side gives false.
		/// </summary>
		public static bool operator ^(_task_list_response a, _task_list_response b)
		{
			if (a == null || b == null)
				return false;
			return (a.dwClubID == b.dwClubID) && (a.dwUserID == b.dwUserID) && (a.cbType == b.cbType);
		}
	}

}
