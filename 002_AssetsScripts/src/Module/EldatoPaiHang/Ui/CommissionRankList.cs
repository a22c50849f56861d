/*
 * Holds commission rank entries as two PBRank lists, one for yesterday and one for today.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Module.EldatoPaiHang.Ui
{
    public class CommissionRankList
    {
        /// 昨日
        public List<PBRank> yesterdayCommission;
        // 今日
        public List<PBRank> todayCommission;
    }
}
