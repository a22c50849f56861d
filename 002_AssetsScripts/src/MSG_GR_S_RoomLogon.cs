/*
 * Send-only logon request, command 100, subcommand 5: write serialises the force flag, four IDs
 * and the password hash, and read consumes nothing.
 */
namespace Assets.Scripts
{
    using System.Runtime.CompilerServices;

    public class MSG_GR_S_RoomLogon : CPacket
    {
        public bool bForced;
        public int uNameID;			// 登录的游戏id
        public int dwUserID;		// 用户ＩＤ	
        public int uRoomVer;		//房间的ＩＤ
        public int uGameVer;		//游戏的ＩＤ
        public string szMD5Pass;

        public MSG_GR_S_RoomLogon()
        {
            base.cmd = 100;
            base.subcmd = 5;
        }

        public override void read(ByteBuf buf)
        {
            
        }

        /// <summary>
        /// The order is one bool, four ints, then szMD5Pass in a fixed field of width 50, which the
        /// receiver must expect at exactly that width.
        /// </summary>
        public override void write(ByteBuf buf)
        {
            //将对象字段写入到缓冲区
            buf.writeBoolean(bForced);
            buf.writeInt(uNameID);
            buf.writeInt(dwUserID);
            buf.writeInt(uRoomVer);
            buf.writeInt(uGameVer);
            buf.writeString(szMD5Pass, 50);
        }
    }
}
