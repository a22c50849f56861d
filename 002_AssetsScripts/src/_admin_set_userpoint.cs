/*
 * Admin point operation on a club member, cmd 170 subcmd 23: a type byte, a result byte, then
 * club, operator and user IDs and a point amount, laid out the same for read and write.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class _admin_set_userpoint : CPacket
    {
        public byte bType; //0 加分，1 减分， 2 授权
        public byte bResult;
        public int uClubID;
        public int uOperatorID;
        public int uUserID;
        public int iPoint;

        public override void read(ByteBuf buf)
        {
            bType = buf.readByte();//1
            bResult = buf.readByte();//1
            uClubID = buf.readInt();
            uOperatorID = buf.readInt();
            uUserID = buf.readInt();
            iPoint = buf.readInt();
        }

        public override void write(ByteBuf buf)
        {
            buf.writeByte(bType);
            // bResult is sent in the request as well, carrying whatever value it holds, 0 by
            // default.
            buf.writeByte(bResult);
            buf.writeInt(uClubID);
            buf.writeInt(uOperatorID);
            buf.writeInt(uUserID);
            buf.writeInt(iPoint);
        }

        public _admin_set_userpoint()
        {
            cmd = 170;
            subcmd = 23;
        }
    }
}
