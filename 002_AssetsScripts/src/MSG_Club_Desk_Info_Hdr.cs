/*
 * Describes one club desk: room, club and desk index, two game-count bytes, chair and user counts,
 * a 20-wide password, 50-wide rules text, the master ID and an array of seat users, decoded in
 * that order. It shares cmd 170/subcmd 5 with MSG_Club_Desk_Info_List, which reads a list of
 * these.
 */
using System.Collections.Generic;

namespace Assets.Scripts
{
    public class MSG_Club_Desk_Info_Hdr : CPacket
    {
        public int RoomID;

        public int dwClubID;

        public int dwDeskIndex;

        public byte cbGameCount;

        public byte cbRunGameCount;

        public int dwChairCnt;

        public int dwUserCnt;

        public string szDeskPassWord;

        public string chRules;

        public int MasterID;

        public List<MSG_Club_Desk_User_Info> userInfo;

        public MSG_Club_Desk_Info_Hdr()
        {
            base.cmd = 170;
            base.subcmd = 5;
        }

        public override void read(ByteBuf buf)
        {
            this.RoomID = buf.readInt();
            this.dwClubID = buf.readInt();
            this.dwDeskIndex = buf.readInt();
            this.cbGameCount = buf.readByte();
            this.cbRunGameCount = buf.readByte();
            this.dwChairCnt = buf.readInt();
            this.dwUserCnt = buf.readInt();
            this.szDeskPassWord = buf.readString(20);
            this.chRules = buf.readString(50);
            this.MasterID = buf.readInt();
            // userInfo is read with a fixed argument of 4, independent of the dwChairCnt and
            // dwUserCnt values read above.
            this.userInfo = buf.readObjectArray<MSG_Club_Desk_User_Info>(4);
        }

        public override void write(ByteBuf buf)
        {
        }
    }
}
