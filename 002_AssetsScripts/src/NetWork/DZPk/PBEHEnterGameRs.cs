/*
 * Decodes a server packet holding a full table snapshot: seated players, position records, turn
 * and timer values, allowed operations, shared and local card lists, banker position, follow
 * amount and pots. The constructor tags it with command code 34002. read fills the public fields
 * from a ByteBuf in one fixed order, and write adds nothing to the buffer.
 */
using System.Runtime.CompilerServices;
using Assets.Scripts.NetWork.Common;
using Assets.Scripts.NetWork.SDModel;
using XLua;

namespace Assets.Scripts.NetWork.DZPk
{
    public class PBEHEnterGameRs : CPacket
    {
        public PlayerBase[] role;

        public PBFourLong[] listPos;

        public int current;

        public int second;

        public long lottery;

        public int[] operation;

        public long dub;

        public int totalcountdown;

        public int[] cards;

        public int[] localplayercards;

        public int gamestate;

        public int bankpos;

        public long followgold;

        public long[] pool;

        public PBEHEnterGameRs()
        {
            cmd = 34002;
        }

        [HotFix]
        public override void read(ByteBuf buf)
        {
            // These reads must stay in this exact sequence, because moving or dropping one shifts
            // every later field onto the wrong bytes.
            role = buf.NReadObjectS<PlayerBase>();
            listPos = buf.NReadObjectS<PBFourLong>();
            current = buf.NReadInt();
            second = buf.NReadInt();
            lottery = buf.NReadLong();
            operation = buf.NReadIntS();
            dub = buf.NReadLong();
            totalcountdown = buf.NReadInt();
            cards = buf.NReadIntS();
            localplayercards = buf.NReadIntS();
            gamestate = buf.NReadInt();
            bankpos = buf.NReadInt();
            followgold = buf.NReadLong();
            pool = buf.NReadLongS();
        }

        [HotFix]
        public override void write(ByteBuf buf)
        {
        }
    }
}
