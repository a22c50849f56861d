/*
 * Initializes the game scene. It registers each panel type with NuiManager under its prefab path,
 * then registers GameUIManager, keeps the screen awake and starts the looping background music.
 * Registration comes first, so that panels added later can be resolved by type. OnReset does
 * nothing.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Card;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
using Assets.Scripts.Game.NNCommon;
using Assets.Scripts.Manager.Audio;
using UnityEngine;

namespace Assets.Scripts.Game.QZNN
{
public class NNMain : GameSingle<NNMain>
{
    protected override void Init()
    {
        AlwaySingle<NuiManager>.Instance.RegisterPanel<PlayerPanel>(typeof(PlayerPanel), "Game/QZNN/Prefabs/PlayerPanel");
        AlwaySingle<NuiManager>.Instance.RegisterPanel<SettlementPanel>(typeof(SettlementPanel), "Game/QZNN/Prefabs/SettlementPanel");
        AlwaySingle<NuiManager>.Instance.RegisterPanel<DeskPanel>(typeof(DeskPanel), "Game/QZNN/Prefabs/DeskPanel");

        AlwaySingle<NuiManager>.Instance.RegisterPanel<CardPanel>(typeof(CardPanel), "Common/NN/Prefab/CardPanel");
        AlwaySingle<NuiManager>.Instance.RegisterPanel<XiaZhuPanel>(typeof(XiaZhuPanel), "Common/NN/Prefab/XiaZhuPanel");
        AlwaySingle<NuiManager>.Instance.RegisterPanel<LiangPanel>(typeof(LiangPanel), "Common/NN/Prefab/LiangPanel");
        // The settings panel type is registered with the lobby's settings prefab rather than a
        // game-specific one.
        AlwaySingle<NuiManager>.Instance.RegisterPanel<LHDSettingPanel>(typeof(LHDSettingPanel), "Common/Lobby/Prefab/SettingPanel");

        GameSingle<GameUIManager>.Instance.Register();
        // -1 is Unity's SleepTimeout.NeverSleep, which stops the device screen from dimming while
        // this game runs.
        Screen.sleepTimeout = -1;

        AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioEnum.MPQZGameBgm);
    }

    protected override void OnReset()
    {

    }
}
}
