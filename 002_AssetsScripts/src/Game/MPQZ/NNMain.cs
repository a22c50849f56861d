/*
 * Sets up this game when the singleton initialises. It registers each panel type the game uses
 * with NuiManager against a prefab path, and registers GameUIManager. It also keeps the screen
 * awake and starts the looping background music.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Card;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
using Assets.Scripts.Game.NNCommon;
using Assets.Scripts.Manager;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.PhoneState;
using Assets.Scripts.Module.Tool;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.MPQZ
{
    public class NNMain : GameSingle<NNMain>
    {
        protected override void Init()
        {
            AlwaySingle<NuiManager>.Instance.RegisterPanel<PlayerPanel>(typeof(PlayerPanel), "Game/MPQZ/Prefabs/PlayerPanel", null);
            AlwaySingle<NuiManager>.Instance.RegisterPanel<SettlementPanel>(typeof(SettlementPanel), "Game/MPQZ/Prefabs/SettlementPanel", null);
            AlwaySingle<NuiManager>.Instance.RegisterPanel<DeskPanel>(typeof(DeskPanel), "Game/MPQZ/Prefabs/DeskPanel", null);
            // The card, bet and show panels come from shared Common/NN prefabs. The player,
            // settlement and desk panels use prefabs specific to this game.
            AlwaySingle<NuiManager>.Instance.RegisterPanel<CardPanel>(typeof(CardPanel), "Common/NN/Prefab/CardPanel", null);
            AlwaySingle<NuiManager>.Instance.RegisterPanel<XiaZhuPanel>(typeof(XiaZhuPanel), "Common/NN/Prefab/XiaZhuPanel", null);
            AlwaySingle<NuiManager>.Instance.RegisterPanel<LiangPanel>(typeof(LiangPanel), "Common/NN/Prefab/LiangPanel", null);

            // The settings panel reuses the lobby prefab; DeskPanel.OnSet opens it through this
            // type.
            AlwaySingle<NuiManager>.Instance.RegisterPanel<LHDSettingPanel>(typeof(LHDSettingPanel), "Common/Lobby/Prefab/SettingPanel", null);
            GameUIManager.Instance.Register();
            // -1 is Unity's SleepTimeout.NeverSleep, so the device does not dim or lock during
            // play.
            Screen.sleepTimeout = -1;

            AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioEnum.MPQZGameBgm);
        }

        protected override void OnReset()
        {
        }
    }
}
