/*
 * Init sets up the BJL game when it starts. It points the BJL resource paths at the horizontal
 * prefab folder and registers the game's panels with NuiManager against their prefab paths. It
 * then registers and restarts GameUIManager and stops the screen from sleeping. OnReset does
 * nothing.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.BJL.UI;
using Assets.Scripts.Game.BJL.Manager;
using Assets.Scripts.Game.Common;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
using UnityEngine;

namespace Assets.Scripts.Game.BJL
{
    public class BJLMain : GameSingle<BJLMain>
    {

        protected override void Init()
        {
            // This runs before the registrations, which read their prefab paths from
            // ResourcePath.BJL.
            ResourcePath.BJL.SetPath("Prefabs_Horizontal");

            NuiManager.Instance.RegisterPanel<RoomPanel>(typeof(RoomPanel), ResourcePath.BJL.RoomPanel);
            NuiManager.Instance.RegisterPanel<DeskPanel>(typeof(DeskPanel), ResourcePath.BJL.DeskPanel);
            NuiManager.Instance.RegisterPanel<PlayerPanel>(typeof(PlayerPanel), ResourcePath.BJL.PlayerPanel);
            NuiManager.Instance.RegisterPanel<ChipPanel>(typeof(ChipPanel), ResourcePath.BJL.ChipPanel);
            NuiManager.Instance.RegisterPanel<BROtherPlayerPanel>(typeof(BROtherPlayerPanel), ResourcePath.BJL.OtherPlayerPanel);
            // The settings panel comes from a shared lobby prefab path rather than from
            // ResourcePath.BJL.
            NuiManager.Instance.RegisterPanel<LHDSettingPanel>(typeof(LHDSettingPanel), "Common/Lobby/Prefab/SettingPanel");
            NuiManager.Instance.RegisterPanel<RulePanel>(typeof(RulePanel), ResourcePath.BJL.RulePanel);

            GameUIManager.Instance.Register();
            GameUIManager.Instance.Restart();
            // A value of -1 is Unity's SleepTimeout.NeverSleep.
            Screen.sleepTimeout = -1;
        }


        protected override void OnReset()
        {

        }
    }
}
