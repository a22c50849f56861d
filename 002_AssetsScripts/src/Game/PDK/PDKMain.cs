/*
 * Registers every panel this game uses with NuiManager under its prefab path when the singleton
 * initialises, with the settings panel taken from a shared lobby prefab. It then registers
 * GameUIManager and keeps the screen from sleeping.
 */
using Assets.Scripts.Core.UI;
using UnityEngine;

namespace Assets.Scripts.Game.PDK
{
    public class PDKMain : GameSingle<PDKMain>
    {
        protected override void Init()
        {
            AlwaySingle<NuiManager>.Instance.RegisterPanel<PlayerPanel>(typeof(PlayerPanel), "Game/PDK/Prefabs/PlayerPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<SettlementPanel>(typeof(SettlementPanel), "Game/PDK/Prefabs/SettlementPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<DeskPanel>(typeof(DeskPanel), "Game/PDK/Prefabs/DeskPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<Game.Card.CardPanel>(typeof(Game.Card.CardPanel), "Game/PDK/Prefabs/CardPanel");
            AlwaySingle<NuiManager>.Instance.RegisterPanel<TimerPanel>(typeof(TimerPanel), "Game/PDK/Prefabs/TimerPanel");
            //注册设置界面
            AlwaySingle<NuiManager>.Instance.RegisterPanel<Game.LongHuDou.UI.LHDSettingpanel.LHDSettingPanel>(typeof(Game.LongHuDou.UI.LHDSettingpanel.LHDSettingPanel), "Common/Lobby/Prefab/SettingPanel");
            GameSingle<GameUIManager>.Instance.Register();
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        /// <summary>
        /// Nothing is undone on reset, so panel registrations stay in place.
        /// </summary>
        protected override void OnReset()
        {
        }
    }
}
