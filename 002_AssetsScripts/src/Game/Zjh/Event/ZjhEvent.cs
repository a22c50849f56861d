/*
 * An event type for the Zjh game built on EventX: the constructor passes the type, optional data
 * and bubbling flag straight to EventX. Each constant is an event type string equal to its own
 * name.
 */
using foundation;

namespace Assets.Scripts.Game.Zjh.Event
{
    public class ZjhEvent : EventX
    {
        public ZjhEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles)
        {

        }

        public const string SetMoneyOutPos          = "SetMoneyOutPos";          //自定义移动金币初始位置
        public const string SetClearAllMoney        = "SetClearAllMoney";        //移动全部金币
        public const string SetMostDieState         = "SetMostDieState";         //设置必死牌
        public const string SetMostCardTypeState    = "SetMostCardTypeState";    //设置必出牌型
        public const string SetZjhBgStateEnum       = "SetZjhBgStateEnum";       //切换背景
        public const string SetZjhHeadState         = "SetZjhHeadState";         //设置头像选中
        public const string SetBiPaiState           = "SetBiPaiState";           //设置比牌状态
    }
}
