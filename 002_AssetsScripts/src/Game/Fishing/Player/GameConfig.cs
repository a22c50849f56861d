/*
 * Declares the event type names under which player and room changes are dispatched, each carrying
 * an optional data object. FishGameManager raises PlayerDatas, PlayerGetIn, PlayerGetOut,
 * OtherPlayersNoamlShoot, RobbotControl and ReconnectionGame. LocalSelectLockData holds a player
 * id, fish id and lock flag.
 */
using foundation;

namespace Assets.Scripts.Game.Fishing.Player
{
    class PlayerEvent : EventX
    {
        /// <summary>
        /// Passes the type string, payload and bubbles flag to EventX. The constants below are the
        /// accepted type strings.
        /// </summary>
        public PlayerEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles)
        {

        }
        /// <summary>
        /// 玩家数据信息
        /// </summary>
        public const string PlayerDatas = "PlayerDatas";
        /// <summary>
        /// 有玩家加入
        /// </summary>
        public const string PlayerGetIn = "PlayerGetIn";
        /// <summary>
        /// 玩家退出
        /// </summary>
        public const string PlayerGetOut = "PlayerGetOut";
        /// <summary>
        /// 有玩家开启自动射击
        /// </summary>
        public const string BtnAutoClick = "BtnAutoClick";
        /// <summary>
        /// 有玩家开启点击锁鱼
        /// </summary>
        public const string BtnLockClick = "BtnLockClick";
        /// <summary>
        /// 有玩家射击其他鱼
        /// </summary>
        public const string OtherPlayersNoamlShoot = "OtherPlayersNoamlShoot";
        /// <summary>
        /// 玩家获得金币
        /// </summary>
        public const string PlayerGetGlod = "PlayerGetGlod";
        /// <summary>
        /// 玩家获得金币效果
        /// </summary>
        public const string PlayerGetGlodEffect = "PlayerGetGlodEffect";
        /// <summary>
        /// 玩家改变炮
        /// </summary>
        public const string PlayerChangeGun = "PlayerChangeGun";
        /// <summary>
        /// 玩家没有金币
        /// </summary>
        public const string PlayerNoMoney = "PlayerNoMoney";
        /// <summary>
        /// Its payload is the server's PBControl object, forwarded unchanged.
        /// </summary>
        public const string RobbotControl = "RobbotControl";
        /// <summary>
        /// 玩家断线重连
        /// </summary>
        public const string ReconnectionGame = "ReconnectionGame";

    }

    /// <summary>
    /// Ties one player to one fish through the islock flag.
    /// </summary>
    public class LocalSelectLockData
    {
        public long playerid;
        public int fishid;
        public bool islock;
    }
}
