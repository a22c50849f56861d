/*
 * End-of-match push under command 31352: one PBPairLongInt result followed by an array of
 * PBHandCard.
 */
using Assets.Scripts.NetWork.Common;
using UnityEngine;

namespace Assets.Scripts
{
    public class PBZJHSynEndMatch : CPacket
    {
        public PBPairLongInt result;
        public PBHandCard[] handCard;
        public override void read(ByteBuf buf)
        {
            result = buf.NReadObject<PBPairLongInt>();
            handCard = buf.NReadObjectS<PBHandCard>();
        }

        public PBZJHSynEndMatch()
        {
            // Assigns the same cmd field that the other packets set directly.
            base.cmd = 31352;
        }
    }
}
