/*
 * One club entry decoded from the stream as part of Club_List; it sets no cmd or subcmd and writes
 * nothing.
 */
using XLua;

namespace Assets.Scripts
{
    public class Club_info_response : CPacket
    {
        public int dwClubID;                 // 俱乐部ID  唯一标示
        public string tchClubNm;                 // 俱乐部名称
        public int dwUserCnt;                // 俱乐部人数
        public int dwDiamod;                 // 俱乐部钻石数
        public int dwUserDiamond;            // 个人俱乐部钻石数
        public int iOwnerID;
        public string HeadUrl;
        public string Bulletin;
        public bool bIsHaveNotice;
        public string szRules;
        public int iClubDeskCount;
        public byte bClubType;
        public int iBassePoint;
        public byte bMinus;
        public byte bAllUseJewel;
        public byte bAdminPower;
        public int iStartPoint;
        public byte bProportion;
        public byte bRange;

        public Club_info_response()
        {
        }
        /// <summary>
        /// Fields are read strictly in this order, mixing ints, single bytes, a boolean and strings
        /// of sizes 32, 256, 50 and 40. Inserting, dropping or reordering one read shifts every
        /// later field.
        /// </summary>
        public override void read(ByteBuf buf)
        {
            dwClubID = buf.readInt();
            tchClubNm = buf.readString(32);
            dwUserCnt = buf.readInt();
            dwDiamod = buf.readInt();
            dwUserDiamond = buf.readInt();
            iOwnerID = buf.readInt();
            HeadUrl = buf.readString(256);
            Bulletin = buf.readString(50);
            bIsHaveNotice = buf.readBoolean();
            szRules = buf.readString(40);
            iClubDeskCount = buf.readInt();
            bClubType = buf.readByte();
            iBassePoint = buf.readInt();
            bMinus = buf.readByte();
            bAllUseJewel = buf.readByte();
            bAdminPower = buf.readByte();
            iStartPoint = buf.readInt();
            bProportion = buf.readByte();
            bRange = buf.readByte();
        }
        public override void write(ByteBuf buf)
        {
        }
    }
}
