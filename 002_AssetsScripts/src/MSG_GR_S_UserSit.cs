/*
 * Send-only sit-down request, command 102, subcommand 2, carrying the chosen desk and seat, two
 * password strings and the user's points.
 */
namespace Assets.Scripts
{
    using System.Runtime.CompilerServices;

    public class MSG_GR_S_UserSit : CPacket
    {
        public int bDeskIndex;		//桌子号码
        public byte bDeskStation;	//游戏桌位置
        public string szPassword;
        public string szVipPassWord;
        public int iUserPoint;

        public MSG_GR_S_UserSit()
        {
            base.cmd = 102;
            base.subcmd = 2;
        }

        public override void read(ByteBuf buf)
        {
            
        }

        /// <summary>
        /// The layout is int desk, byte seat, the passwords in fixed fields of width 61 and 20,
        /// then int points. Changing a width shifts the points value for the receiver.
        /// </summary>
        public override void write(ByteBuf buf)
        {
            //将对象字段写入到缓冲区
            buf.writeInt(bDeskIndex);
            buf.writeByte(bDeskStation);
            buf.writeString(szPassword, 61);
            buf.writeString(szVipPassWord, 20);
            buf.writeInt(iUserPoint);
        }


    }
}
