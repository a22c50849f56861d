/*
 * Sets up the DDZ game when its singleton initialises. It registers the six UI panels this game
 * uses with NuiManager, each bound to a prefab path, then restarts DDZManager and keeps the device
 * screen awake. Reset does nothing.
 */
namespace Assets.Scripts.Game.DDZ.Manager
{
    using UnityEngine;
    using Assets.Scripts.Core;
    using Assets.Scripts.Core.UI;
    using Assets.Scripts.Game.Card;
    using Assets.Scripts.Game.DDZ.UI;
    using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
    internal class DDZMain : GameSingle<DDZMain>
    {
        #region 属性
        /// <summary>
        /// Always false for this singleton, turning off the base class's don't-destroy-on-load
        /// option.
        /// </summary>
        protected override bool MyDontDestroyOnLoad
        {
            get { return false; }
        }
        #endregion

        #region 方法
        protected override void Init()
        {
            AlwaySingle<NuiManager>.Instance.RegisterPanel<DeskPanel>(typeof(DeskPanel), "Game/DDZ/Prefabs/DeskPanel", null);
            // The settings panel is registered under the LHDSettingPanel type but loads the shared
            // lobby settings prefab.
            AlwaySingle<NuiManager>.Instance.RegisterPanel<LHDSettingPanel>(typeof(LHDSettingPanel), "Common/Lobby/Prefab/SettingPanel", null);
            AlwaySingle<NuiManager>.Instance.RegisterPanel<PlayerPanel>(typeof(PlayerPanel), "Game/DDZ/Prefabs/PlayerPanel", null);
            AlwaySingle<NuiManager>.Instance.RegisterPanel<CardPanel>(typeof(CardPanel), "Game/DDZ/Prefabs/CardPanel", null);
            AlwaySingle<NuiManager>.Instance.RegisterPanel<SettlementPanel>(typeof(SettlementPanel), "Game/DDZ/Prefabs/SettlementPanel", null);
            AlwaySingle<NuiManager>.Instance.RegisterPanel<TimerPanel>(typeof(TimerPanel), "Game/DDZ/Prefabs/TimerPanel", null);
            // Restart is called only after all six registrations, so every panel type is already
            // known to NuiManager when the game restarts.
            GameSingle<DDZManager>.Instance.Restart();
            Screen.sleepTimeout = SleepTimeout.NeverSleep; //允许常亮
        }

        protected override void OnReset()
        {
        }
        #endregion
    }
}
