/*
 * Event type names for the LongHuDou game, carried by EventX instances. Each constant's string
 * value is identical to its identifier, so code that matches on the raw text and code that uses
 * the constant refer to the same event. The constructor only forwards the type, payload and
 * bubbling flag to EventX.
 */
namespace Assets.Scripts.Game.LongHuDou.Event
{
    using foundation;

    /// <summary>
    /// Adds no fields or behaviour of its own; an instance is an EventX whose type is one of the
    /// strings below.
    /// </summary>
    public class LHDEvent : EventX
    {
        /// <summary>
        /// 刷新筹码余额
        /// </summary>
        public const string RefreshChipMoney = "RefreshChipMoney";
        /// <summary>
        /// 刷新桌子数据
        /// </summary>
        public const string RefreshdesktopData = "RefreshdesktopData";

        /// <summary>
        /// 打开历史记录
        /// </summary>
        public const string OpenHistroyPanel = "OpenHistroyPanel";

        /// <summary>
        ///刷新历史记录
        /// </summary>
        public const string RefreshHistroyData = "RefreshHistroyData";

        /// <summary>
        ///刷新历史记录
        /// </summary>
        public const string RefreshHistroyScrollData = "RefreshHistroyScrollData";

        /// <summary>
        ///刷新玩家
        /// </summary>
        public const string RefreshPlayer = "RefreshPlayer";



        /// <summary>
        /// 开始特效
        /// </summary>
        public const string RefreshStartTexiao = "RefreshStartTexiao";


        /// <summary>
        /// 停止特效
        /// </summary>
        public const string RefreshStopTexiao = "RefreshStopTexiao";



        /// <summary>
        /// 筹码，界面刷新
        /// </summary>
        public const string RefreshChip = "RefreshChip";
        /// <summary>
        /// 刷新卡牌数量
        /// </summary>
        public const string RefreshCardAmt = "RefreshCardAmt";

        /// <summary>
        /// The constants without documentation follow the same rule, with a value equal to the
        /// name.
        /// </summary>
        public const string RefreshPlayerIsWin = "RefreshPlayerIsWin";

        public const string RefreshLongHuColliding = "RefreshLongHuColliding";

        public const string RefreshSynchronizationUser = "RefreshSynchronizationUser";

        /// <summary>
        /// 刷新当前区域
        /// </summary>
        public const string RefreshThisRegion = "RefreshThisRegion";
        public const string RefreshHHSettlement = "RefreshHHSettlement";

        /// <summary>
        /// 刷新进入
        /// </summary>
        public const string RefreshIng_ = "RefreshIng_";

        /// <summary>
        ///  筹码，送去押注列表
        /// </summary>
        public const string BetsEvent = "BetsEvent";
        /// <summary>
        /// 玩家離開
        /// </summary>
        public const string Playleave = "Playleave";

        /// <summary>
        /// 走马灯
        /// </summary>
        public const string HorseRaceLamp = "HorseRaceLamp";


        public const string RefreshHundredsPeople = "RefreshHundredsPeople";

        public const string RefreshZoushi = "RefreshZoushi";

        public const string RefreshPBPlayerListData = "RefreshPBPlayerListData";

        public const string PlayerInformation = "PlayerInformation";
        public const string RefreshBtnAsh  = "RefreshBtnAsh";


        /// <summary>
        /// data defaults to null and bubbles to false, so an event built from only a type carries
        /// no payload and does not bubble.
        /// </summary>
        public LHDEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles)
        {

        }
    }
}
