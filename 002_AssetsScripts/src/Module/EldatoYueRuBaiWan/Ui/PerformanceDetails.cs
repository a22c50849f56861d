/*
 * String-valued promotion figures: total direct users, direct agents and today's agent revenue.
 */
using Assets.Scripts.Core.UI;
using UnityEngine;

namespace Assets.Scripts.Module.EldatoYueRuBaiWan.Ui
{
    public class PerformanceDetails
    {
        public string directUsersCount;    //总直属人
        public string directAgents;          //直属代理
        public string todayRevenue;        //今日代理收益
    }

}
