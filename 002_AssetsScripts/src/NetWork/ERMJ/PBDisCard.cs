/*
 * Decodes two ints, key then value, which is the same two-int layout that PBAutoCard, PBMultiple
 * and PBTing use.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using XLua;

namespace Assets.Scripts.NetWork.ERMJ
{
    public class PBDisCard : CPacket
    {
        [XLua.BlackList]
        [HotFix]
        public override void read(ByteBuf buf)
        {
            this.key = buf.NReadInt();
            this.value = buf.NReadInt();
        }

        public int key;

        public int value;
    }
}
