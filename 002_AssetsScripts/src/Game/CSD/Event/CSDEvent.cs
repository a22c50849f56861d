/*
 * Defines the CSD event type and the string names its listeners match on. CSDEvent extends EventX,
 * adds no state, and passes type, payload and bubbling flag to the base. Each constant's value
 * equals its own name. CSDGameManager dispatches the literal "GameResult", so it reaches listeners
 * keyed on GameResult only while the two strings stay equal.
 */
using Assets.Scripts.Core.foundation;
using foundation;

namespace Assets.Scripts.Game.CSD.Event
{
    public class CSDEvent : EventX
    {
        /// <summary>
        /// 游戏开始
        /// </summary>
        public const string GameStart = "GameStart";

        /// <summary>
        /// 游戏结果
        /// </summary>
        public const string GameResult = "GameResult";

        /// <summary>
        /// 立即结算
        /// </summary>
        public const string GameAnimationEnd = "GameAnimationEnd";

        /// <summary>
        /// 挂机
        /// </summary>
        public const string GameGuaJi = "GameGuaJi";

        /// <summary>
        /// 免费游戏开始
        /// </summary>
        public const string FreeGameStart = "FreeGameStart";

        /// <summary>
        /// 免费游戏结束
        /// </summary>
        public const string FreeGameEnd = "FreeGameEnd";

        /// <summary>
        /// 请示机遇UI展示
        /// </summary>
        public const string CSXiShouUI = "CSXiShouUI";

        /// <summary>
        /// 请求番创关卡UI展示
        /// </summary>
        public const string CSFangChuUI = "CSFangChuUI";

        /// <summary>
        /// 结界出现动画完成
        /// </summary>
        public const string GameStartAnimationEnd = "GameStartAnimationEnd";

        /// <summary>
        /// Showing and closing the win result use separate names, so each needs its own listener.
        /// </summary>
        public const string ShowWinResult = "ShowWinResult";

        public const string CloseShowWinResult = "CloseShowWinResult";

        /// <summary>
        /// Each value must stay distinct from the others, or two events would reach the same
        /// listeners.
        /// </summary>
        public const string PlayerUIDataRefresh = "PlayerUIDataRefresh";

        /// <summary>
        /// data defaults to null and bubbles to false, so new CSDEvent(name) makes a non-bubbling
        /// event with no payload.
        /// </summary>
        public CSDEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles)
        {
            
        }
    }
}
