/*
 * Decodes packet command 102, subcommand 7, reporting a seated user: ID, lock flag, desk, seat,
 * state, owner flag and points.
 */
namespace Assets.Scripts
{
    using System.Runtime.CompilerServices;

    public class MSG_GR_R_UserSit : CPacket
    {

        public int dwUserID;                            //用户IＤ
        public byte bLock;                              //是否加锁;
        public int bDeskIndex;                          //连接桌子
        public byte bDeskStation;                       //连接座位
        public byte bUserState;                         //连接状态
        public byte bIsDeskOwner;                       //是否是玩家房主
        public int iUserPoint;                          //积分值


        public MSG_GR_R_UserSit()
        {
            base.cmd = 102;
            base.subcmd = 7;
        }

        /// <summary>
        /// The layout is int ID, byte lock, int desk index, three bytes for seat, state and owner
        /// flag, then int points. Unlike UserInfoStruct, which reads the desk as one byte, this
        /// layout reads the desk as an int, so the two can't share parsing code.
        /// </summary>
        public override void read(ByteBuf buf)
        {
            //将缓冲区数据写入到对应的对象属性中
            dwUserID = buf.readInt();
            bLock = buf.readByte();
            bDeskIndex = buf.readInt();
            bDeskStation = buf.readByte();
            bUserState = buf.readByte();
            bIsDeskOwner = buf.readByte();     
            iUserPoint = buf.readInt();          
        }

        public override void write(ByteBuf buf)
        {
            
        }


    }
}
