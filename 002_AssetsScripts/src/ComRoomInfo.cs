/*
 * Decodes one room description from the server: a nested AssistantHead, then room counts, the
 * service endpoint, the room name, point limits, contest and lease time ranges, a battle table
 * name and tax. Fields are read one after another in the order they arrive. The constructor sets
 * cmd and subcmd to 0.
 */
namespace Assets.Scripts
{
    public class ComRoomInfo : CPacket
    {
        public AssistantHead Head;

        public int uComType;

        public int uKindID;

        public int uNameID;

        public int uRoomID;

        public int uPeopleCount;

        public int iUpPeople;

        public int uDeskPeople;

        public int uDeskCount;

        public int uServicePort;

        public string szServiceIP;

        public string szGameRoomName;

        public int uVirtualUser;

        public int uVirtualGameTime;

        public int uVer;

        public int dwRoomRule;

        public bool bVIPRoom;

        public bool bBuyRoom;

        public int iBasePoint;

        public int uLessPoint;

        public int uMaxPoint;

        public int iContestID;

        public long i64TimeStart;

        public long i64TimeEnd;

        public int iLeaseID;

        public long i64LeaseTimeStart;

        public long i64LeaseTimeEnd;

        public int uBattleRoomID;

        public string szBattleGameTable;

        public bool bHasPassword;

        public int dwTax;

        public ComRoomInfo()
        {
            base.cmd = 0;
            base.subcmd = 0;
        }

        public override void read(ByteBuf buf)
        {
            // Head is decoded first as a nested object, so every field below starts right after
            // it, and any change to AssistantHead's layout moves all later fields.
            this.Head = buf.readObject<AssistantHead>();
            // The order here must match the sender exactly: each call consumes the next field, so
            // swapping or dropping one shifts every value after it.
            this.uComType = buf.readInt();
            this.uKindID = buf.readInt();
            this.uNameID = buf.readInt();
            this.uRoomID = buf.readInt();
            this.uPeopleCount = buf.readInt();
            this.iUpPeople = buf.readInt();
            this.uDeskPeople = buf.readInt();
            this.uDeskCount = buf.readInt();
            this.uServicePort = buf.readInt();
            // The endpoint and room-name strings use fixed widths 25 and 61, and a width that
            // differs from the sender's misaligns everything read after it.
            this.szServiceIP = buf.readString(25);
            this.szGameRoomName = buf.readString(61);
            this.uVirtualUser = buf.readInt();
            this.uVirtualGameTime = buf.readInt();
            this.uVer = buf.readInt();
            this.dwRoomRule = buf.readInt();
            this.bVIPRoom = buf.readBoolean();
            this.bBuyRoom = buf.readBoolean();
            this.iBasePoint = buf.readInt();
            this.uLessPoint = buf.readInt();
            this.uMaxPoint = buf.readInt();
            this.iContestID = buf.readInt();
            // Contest and lease start and end times are read as 64-bit longs and are stored as
            // given, with no unit conversion.
            this.i64TimeStart = buf.readLong();
            this.i64TimeEnd = buf.readLong();
            this.iLeaseID = buf.readInt();
            this.i64LeaseTimeStart = buf.readLong();
            this.i64LeaseTimeEnd = buf.readLong();
            this.uBattleRoomID = buf.readInt();
            // The battle table name uses width 31 and is the last string; only bHasPassword and
            // dwTax follow it.
            this.szBattleGameTable = buf.readString(31);
            this.bHasPassword = buf.readBoolean();
            this.dwTax = buf.readInt();
        }

        public override void write(ByteBuf buf)
        {
        }
    }
}
