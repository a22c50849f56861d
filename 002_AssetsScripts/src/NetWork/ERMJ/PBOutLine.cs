/*
 * An empty CPacket subclass, with no fields and no read or write override.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using XLua;

namespace Assets.Scripts.NetWork.ERMJ
{
    public class PBOutLine : CPacket
    {
        public PBOutLine()
        {
        }
    }
}
