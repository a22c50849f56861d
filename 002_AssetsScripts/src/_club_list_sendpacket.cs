/*
 * Reads a MSG_Send_hdr header followed by a list of _task_list_response entries through readObject
 * and readObjectArray; the constructor sets no command IDs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts
{
    public class _club_list_sendpacket : CPacket
    {
        public MSG_Send_hdr hdrl;
        public List<_task_list_response> Club_Task_List;

        public override void read(ByteBuf buf)
        {
            hdrl = buf.readObject<MSG_Send_hdr>();
            Club_Task_List = buf.readObjectArray<_task_list_response>();
        }

        public _club_list_sendpacket()
        {

        }
    };
}
