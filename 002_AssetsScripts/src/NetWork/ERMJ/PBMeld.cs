/*
 * Holds one meld as meld_type, sub_tye and card. read takes them in that order, while the
 * three-argument constructor builds a meld locally with its arguments ordered meld, card, sub.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using XLua;

namespace Assets.Scripts.NetWork.ERMJ
{
    public class PBMeld : CPacket
    {
        [XLua.BlackList]
        [HotFix]
        public override void read(ByteBuf buf)
        {
            this.meld_type = buf.NReadInt();
            this.sub_tye = buf.NReadInt();
            this.card = buf.NReadInt();
        }

        public PBMeld()
        {
        }

        public PBMeld(int meld, int card, int sub)
        {
            this.meld_type = meld;
            this.card = card;
            this.sub_tye = sub;
        }

        public int meld_type;

        public int sub_tye;

        public int card;
    }
}
