/*
 * Integer values: a superior-binding flag (1 means bound), own uid, a ranking-view limit and a
 * claimed amount.
 */
using UnityEngine;

namespace Assets.Scripts.Module.EldatoYueRuBaiWan.Ui
{
    public class GetSetInfo
    {
        public int isBindSuperior;           //是否绑定上级    1绑定
        public int queryId;         //自己的uid
        public int levelQuery;           //等级排行榜限制查看
        public int strongbox;               //领取的金额
    }

}
