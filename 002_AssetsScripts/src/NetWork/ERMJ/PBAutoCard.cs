/*
 * Carries a key/value pair of ints decoded from a ByteBuf, key first. read can be hot-fixed but is
 * kept out of the Lua bindings by BlackList.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using XLua;

namespace Assets.Scripts.NetWork.ERMJ
{
    public class PBAutoCard : CPacket
    {
        public PBAutoCard()
        {
        }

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
