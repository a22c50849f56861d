/*
 * Decodes the VIP desk reply, command 180, subcommand 2: index, owner ID, password, play count,
 * property byte, club ID and rule string.
 */
namespace Assets.Scripts
{
    using System.Runtime.CompilerServices;

    public class VipDeskInfoResult : CPacket
    {
        public int byDeskIndex;
        public int iMasterID;
        public string szPassWord;
        public int iPlayCount;
        public byte bDeskProperty;
        public int uClubID;
        public string chRule;


        public VipDeskInfoResult()
        {
            base.cmd = 180;
            base.subcmd = 2;
        }

        public override void write(ByteBuf buf)
        {
            
        }

        /// <summary>
        /// The layout is int, int, a string of fixed width 20, int, byte, int, then a string of
        /// fixed width 40. write sends nothing.
        /// </summary>
        public override void read(ByteBuf buf)
        {
            byDeskIndex = buf.readInt();
            iMasterID = buf.readInt();
            szPassWord = buf.readString(20);
            iPlayCount = buf.readInt();
            bDeskProperty = buf.readByte();
            uClubID = buf.readInt();
            chRule = buf.readString(40);
        }
    }
}
