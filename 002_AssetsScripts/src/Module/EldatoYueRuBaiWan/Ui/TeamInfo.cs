/*
 * String counts of team members: total, new today, direct, and new direct today.
 */
using UnityEngine;

namespace Assets.Scripts.Module.EldatoYueRuBaiWan.Ui
{
    public class TeamInfo
    {
        public string totalTeamMembers;  //团队总成员人数
        public string newMembers;    //今日新增成员人数
        public string directMembers;      //直属成员人数
        public string newDirectMembers; //今日新增直属成员人数
    }
}
