/*
 * One record with a type, an operator ID and 50-wide name, a user ID and 50-wide name, a 64-bit
 * creation time and ChangePoint. It sets no cmd or subcmd, overrides only read, and is the element
 * type of MSG_GET_TOTAL_RECORD_JIFEN_RES.
 */
namespace Assets.Scripts
{
    public class MSG_GET_RECORD_JIFEN_RES : CPacket
    {
        public int Type;

        public int Operator;

        public string OperatorNM;

        public int UserID;

        public string UserNM;

        public long CreateTM;

        public int ChangePoint;

        public MSG_GET_RECORD_JIFEN_RES()
        {
        }

        public override void read(ByteBuf buf)
        {
            Type = buf.readInt();
            Operator = buf.readInt();
            OperatorNM = buf.readString(50);
            UserID = buf.readInt();
            UserNM = buf.readString(50);
            CreateTM = buf.readLong();
            ChangePoint = buf.readInt();
        }
    }
}
