/*
 * Plain data shapes for the leaderboard response: an envelope with code, msg and data, a payload
 * holding two ranked lists each paired with a rank number, and one entry per listed user.
 */
namespace Assets.Scripts.Module.Paihangbang.Manager
{
    public class PhpPaihangbangDataList
    {
        public int code;
        public string msg;
        public PhpPaihangbanwealthData data;
    }

    public class PhpPaihangbanwealthData
    {
        public int rank_wealth;
        public PhpPaihangbangSingleData[] wealth;
        public int rank_profit;
        public PhpPaihangbangSingleData[] profit;
    }

    public class PhpPaihangbangSingleData
    {
        public int rank;
        public string uid;
        public string nickname;
        public string header;
        public string ip;
        public string coin;
    }
}
