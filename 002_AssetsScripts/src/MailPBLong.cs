/*
 * Subclass of PBLong whose constructor only sets the command id to 30907.
 */
using Assets.Scripts.NetWork.Common;
using UnityEngine;

namespace Assets.Scripts
{
    public class MailPBLong : PBLong
    {
        public MailPBLong()
        {
            this.cmd = 30907;
        }
    }

}
