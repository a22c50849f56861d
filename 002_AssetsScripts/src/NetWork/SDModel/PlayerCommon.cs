/*
 * Decodes two incoming messages, a player leaving under code 30407 and a control action under code
 * 30400, the same codes the dispatcher uses to create them.
 */
using UnityEngine;

namespace Assets.Scripts.NetWork.SDModel
{
    public class PlayerExit : CPacket
    {
        public long playerid;

        public PlayerExit()
        {
            cmd = 30407;
        }

        public override void read(ByteBuf buf)
        {
            playerid = buf.NReadLong();
        }
    }



      




    public class PBControl : CPacket
    {
        /// <summary>
        /// These initial values last only until read, which overwrites all three fields in the
        /// order id, action, bomb_times.
        /// </summary>
        public long playerId=1;            //玩家ID
        public int action_id=2;           //动作Id
        public int bomb_times=3;          //子弹档位/9091 伤害

        public PBControl()
        {
            cmd = 30400;
        }

        public override void read(ByteBuf buf)
        {
            playerId = buf.NReadLong();
            action_id = buf.NReadInt();
            bomb_times = buf.NReadInt();
        }           
    }







}
