/*
 * Plain data holders. headfemedata pairs a head id and a frame id with a VIP level and a selection
 * flag, and Vipdata describes one VIP level.
 */
using LitJson;

namespace Assets.Scripts.Module
{
    public class headfemedata
    {
        public int headid;
        public int frameid;
        public int Vip_leve;
        public bool select;
    }

    public class Vipdata
    {
        public int vipLeve;
        public int cumulativeAmount;
        public int[] Vip_Fream;
        public int paoIndex;
        public int paoDiIndex;
    }
}
