/*
 * Decodes one user's profile record: IDs, points and money, game counts, names, desk and seat,
 * state and flags, location and contact strings, contest and award fields, chips and a head image
 * URL. It has its own header, command 0x65, subcommand 1. It is also read nested inside
 * MSG_GR_R_UserCome and UserInfoChangeList, so its read order is shared by all of them.
 * UserDataTable stores these records and looks them up by ID and seat. write sends nothing.
 */
namespace Assets.Scripts
{
    using System.Runtime.CompilerServices;

    public class UserInfoStruct : CPacket
    {
        public int dwUserID;
        public int dwExperience;
        public int dwAccID;
        public int dwPoint;                                 // 玩家金币
        public long i64Money;
        public long i64Bank;
        public int iJewels;
        public int uWinCount;
        public int uLostCount;
        public int uCutCount;
        public int uMidCount;
        public string szName;
        public string szClassName;
        public int bLogoID;
        public int bDeskNO;
        public byte bDeskStation;
        public byte bUserState;
        public byte bMember;
        public byte bGameMaster;
        public int dwUserIP;
        public byte bBoy;
        public string nickName;                             //玩家昵称
        public int uDeskBasePoint;
        public int dwFascination;                           //魅力值需要叠加
        public int iVipTime;
        public int iDoublePointTime;

        public int iProtectTime;                            //低保时间
        public int isVirtual;

        public int dwTax;
        public string szOccupation;                         //身份
        public string szPhoneNum;
        public string szProvince;
        public string szCity;
        public string szZone;
        public byte bHaveVideo;
        public string szSignDescr;
        public int userType;
        public int userInfoEx1;
        public int userInfoEx2;
        public int bTrader;                                 //代理

        public int iMatchID;
        public long i64ContestScore;

        public int iContestCount;
        public long timeLeft;

        public int iRankNum;
        public int iRemainPeople;
        public int iAward;
        public int iAwardType;

        public long i64Chip;
        public string szHeadUrl;

        public UserInfoStruct()
        {
            base.cmd = 0x65;
            base.subcmd = 1;
        }

        /// <summary>
        /// Every read has a fixed width, with no length or version field. Adding, removing or
        /// reordering a read shifts every later field, both here and in each packet that embeds
        /// this record.
        /// </summary>
        public override void read(ByteBuf buf)
        {
            dwUserID = buf.readInt();
            dwExperience = buf.readInt();
            dwAccID = buf.readInt();
            dwPoint = buf.readInt();

            i64Money = buf.readLong();
            i64Bank = buf.readLong();
            iJewels = buf.readInt();

            uWinCount = buf.readInt();
            uLostCount = buf.readInt();
            uCutCount = buf.readInt();
            uMidCount = buf.readInt();
            // Names use a fixed width of 0x3d (61), as do the nickname and the five occupation,
            // phone and location strings further down.
            szName = buf.readString(0x3d);
            szClassName = buf.readString(0x3d);
            bLogoID = buf.readInt();
            // The desk number is one byte here, as are the seat and state that follow, one
            // byte each.
            bDeskNO = buf.readByte();
            bDeskStation = buf.readByte();
            // UserDataTable.GetUserByDeskStation uses this state byte to choose among several
            // users recorded on the same seat.
            bUserState = buf.readByte();
            bMember = buf.readByte();
            bGameMaster = buf.readByte();
            dwUserIP = buf.readInt();

            bBoy = buf.readByte();
            nickName = buf.readString(0x3d);

            uDeskBasePoint = buf.readInt();
            dwFascination = buf.readInt();
            iVipTime = buf.readInt();
            iDoublePointTime = buf.readInt();

            iProtectTime = buf.readInt();
            isVirtual = buf.readInt();

            dwTax = buf.readInt();
            szOccupation = buf.readString(0x3d);
            szPhoneNum = buf.readString(0x3d);
            szProvince = buf.readString(0x3d);
            szCity = buf.readString(0x3d);
            szZone = buf.readString(0x3d);
            bHaveVideo = buf.readByte();
            // The signature takes a wider fixed field of 0x80 (128), so it is read differently
            // from the 61-wide strings before it.
            szSignDescr = buf.readString(0x80);
            userType = buf.readInt();
            userInfoEx1 = buf.readInt();
            userInfoEx2 = buf.readInt();
            bTrader = buf.readInt();
            iMatchID = buf.readInt();
            // The contest score and timeLeft are read as longs, while the counters around them are
            // ints.
            i64ContestScore = buf.readLong();
            iContestCount = buf.readInt();
            timeLeft = buf.readLong();
            iRankNum = buf.readInt();
            iRemainPeople = buf.readInt();
            iAward = buf.readInt();
            iAwardType = buf.readInt();
            i64Chip = buf.readLong();
            // The head URL is the last and widest string at 0x100 (256), so any size error earlier
            // shows up here first.
            szHeadUrl = buf.readString(0x100);
        }

        public override void write(ByteBuf buf)
        {

        }
    }
}
