/*
 * PBInt subclass whose constructor only assigns command id 31900.
 */
using Assets.Scripts.NetWork.Common;
using UnityEngine;

namespace Assets.Scripts
{
    public class PBIntMail : PBInt
    {
        public PBIntMail()
        {
            this.cmd = 31900;
        }
    }
}
