/*
 * PBPairInt subclass whose constructor only assigns command id 351.
 */
using Assets.Scripts.NetWork.Common;
using UnityEngine;

namespace Assets.Scripts
{
    public class ZjhPBPairInt : PBPairInt
    {
        public ZjhPBPairInt()
        {
            this.cmd = 351;
        }
    }
}
