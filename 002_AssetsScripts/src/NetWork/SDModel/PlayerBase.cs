/*
 * Decodes player records that arrive inside room packets, each one read as an element of an object
 * array. PlayerBase.read takes its fields in a fixed sequence and reads an array of RoundTotal
 * records in the middle of that sequence, so the size of that array decides where the later fields
 * start.
 */
using UnityEngine;

namespace Assets.Scripts.NetWork.SDModel
{
    public class PlayerBase : CPacket
    {
        public long roleId;
        public string nick_name;
        public int sex;
        public long gold;
        public int head_icon;
        public int level;
        public int vip_level;
        public RoundTotal[] roundTotal;
        public int head_frame;
        public string ip;
        public string city;
        public bool isWatch;
        public int station;
        public int SelectGunType;
        public int rank;
        public int tuoGuan;
        public bool isrobot;
        /// <summary>
        /// Only the twelve fields from roleId through isWatch come from the buffer; station,
        /// SelectGunType, rank, tuoGuan and isrobot keep whatever value they hold, which is zero or
        /// false on a new instance.
        /// </summary>
        public override void read(ByteBuf buf)
        {
            roleId = buf.NReadLong();
            nick_name = buf.NReadString();
            sex = buf.NReadInt();
            gold = buf.NReadLong();
            head_icon = buf.NReadInt();

            level = buf.NReadInt();
            vip_level = buf.NReadInt();
            // The RoundTotal array sits between vip_level and head_frame, so its element count
            // shifts the offset of head_frame, ip, city and isWatch.
            roundTotal = buf.NReadObjectS<RoundTotal>();
            head_frame = buf.NReadInt();
            ip = buf.NReadString();
            city = buf.NReadString();
            isWatch = buf.NReadBool();
        }

        public override void write(ByteBuf buf)
        {
        }

    }
    public class RoundTotal :  CPacket
    {
        public int gameId;
        public long curGameTotal;            //总
        public long curGameWinTotal;         //赢
        public long curGameFleeTotal;        //输

        /// <summary>
        /// Each record is one int followed by three longs, read as game id, total, wins and the
        /// third counter.
        /// </summary>
        public override void read(ByteBuf buf)
        {
            gameId = buf.NReadInt();
            curGameTotal = buf.NReadLong();            //总
            curGameWinTotal = buf.NReadLong();         //赢
            curGameFleeTotal = buf.NReadLong();        //输
        }
    }
}
