/*
 * Singleton holding draw history: a full result list, a shorter list and float tallies of total,
 * Long, Hu and He rounds. Init and OnReset are empty, so these hooks never clear the values.
 */
namespace Assets.Scripts.Game.LongHuDou.Manger
{
    using Assets.Scripts.Core.UI;
    using System.Collections.Generic;

    public class LHDHistroyManager : GameSingle<LHDHistroyManager>
    {
        // 用于保存开奖记录
        public bool IsOpen = false;

        public List<int> AllHistroyNumList = new List<int>(); //全部的走势列表数据,用于计算开奖记录
        public List<int> HistroyNumList_20 = new List<int>(); // 20次走势，mian的那个

        public float LongAddHuNum = 0;//龙的数量加虎的数量

        public float TotalNum = 0;//统计总局数
        public float LongNum = 0;
        public float HuNum = 0;
        public float HeNum = 0;

        protected override void Init()
        {

        }

        protected override void OnReset()
        {

        }
    }
}
