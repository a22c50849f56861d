/*
 * Decodes packet command 0x66, subcommand 1 as a batch of UserInfoStruct records; write adds no
 * body.
 */
namespace Assets.Scripts
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class UserInfoChangeList : CPacket
    {
        public List<UserInfoStruct> UerInfoList;

        public UserInfoChangeList()
        {
            base.cmd = 0x66;
            base.subcmd = 1;
        }

        public override void read(ByteBuf buf)
        {
            // The record count is head.MsgSize integer-divided by 0x407. A size of 2062 yields 2
            // records, and any remainder is not read as a record.
            UerInfoList = buf.readObjectArray<UserInfoStruct>(head.MsgSize / 0x407);
        }

        public override void write(ByteBuf buf)
        {

        }
    }
}
