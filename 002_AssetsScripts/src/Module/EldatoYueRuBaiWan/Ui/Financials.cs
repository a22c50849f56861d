/*
 * Plain data class of financial figures, all kept as strings: total recharge, yesterday's and
 * historical commission, today's team, direct and total performance, today's commission forecast
 * and the withdrawable commission.
 */
using UnityEngine;

namespace Assets.Scripts.Module.EldatoYueRuBaiWan.Ui
{
    //财务明细
    public class Financials
    {
        public string totalRecharge;
        public string yesterdayCommission;           //昨日佣金
        public string todayTeamPerformance;          //今日团队业绩
        public string todayDirectPerformance;        //今日直属业绩
        public string todayTotalPerformance;         //今日总业绩
        public string todayCommissionForecast;      //今日佣金预估
        public string historicalCommission;           //历史总佣金
        public string currentWithdrawableCommission;          //当前可提取的佣金
    }
}
