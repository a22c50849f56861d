/*
 * Receives a single int count; the constructor sets no cmd or subcmd and the class defines no
 * write.
 */
using UnityEngine;

namespace Assets.Scripts
{
    //接收所有任务统计
    public class _club_applytask_cnt : CPacket
    {
        public int udwCnt;


        public override void read(ByteBuf buf)
        {
            udwCnt = buf.readInt();
        }

        public _club_applytask_cnt()
        {
        }
    }
}
