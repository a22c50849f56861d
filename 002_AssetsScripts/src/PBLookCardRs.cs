/*
 * Reply that holds a single PBHandCard, decoded as one nested object. No command id is set here.
 */
using Assets.Scripts.NetWork.Common;
using UnityEngine;

namespace Assets.Scripts
{
    public class PBLookCardRs : CPacket
    {
        public PBHandCard result;
        public override void read(ByteBuf buf)
        {
            result = buf.NReadObject<PBHandCard>();
        }
    }

}
